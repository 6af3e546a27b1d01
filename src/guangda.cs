using System.Drawing;
using System.Drawing.Drawing2D;

namespace DrawBar
{
    /// <summary>
    /// Pattern on a 25 px grid offset by 10 px. The border and the 26×10 interior together span
    /// 700×300 px, inside the 730×325 panel of this bank.
    /// </summary>
    class guangda : bank_parent
    {
        public guangda()
        {
            g_path.AddPath(draw_border(), false);
            g_path.AddPath(draw_block(26, 10, 152), false);
        }

        /// <summary>
        /// Along the bottom and right edges, only odd cells are filled. The top row and left column
        /// are solid bars.
        /// </summary>
        private GraphicsPath draw_border()
        {
            GraphicsPath g_path_border = new GraphicsPath();

            //设置路径
            for (int i = 0; i < 27; i++)
            {
                if (i % 2 != 0)
                {
                    g_path_border.AddRectangle(new Rectangle(i * 25 + 10, 285, 25, 25));
                }
            }
            for (int i = 0; i < 11; i++)
            {
                if (i % 2 != 0)
                {
                    g_path_border.AddRectangle(new Rectangle(685, i * 25 + 10, 25, 25));
                }
            }
            g_path_border.AddRectangle(new Rectangle(10, 10, 700, 25));
            g_path_border.AddRectangle(new Rectangle(10, 35, 25, 275));

            return g_path_border;
        }
    }
}
