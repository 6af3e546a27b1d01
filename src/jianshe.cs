using System.Drawing;
using System.Drawing.Drawing2D;

namespace DrawBar
{
    /// <summary>
    /// Pattern on a 25 px grid offset by 10 px. The border and the 16×16 interior together span 450
    /// px on each side, inside the 475×475 panel of this bank.
    /// </summary>
    class jianshe : bank_parent
    {
        public jianshe()
        {
            g_path.AddPath(draw_border(), false);
            g_path.AddPath(draw_block(16, 16, 150), false);
        }

        /// <summary>
        /// Along the top and right edges, only odd cells are filled. The left column and bottom row
        /// are solid bars.
        /// </summary>
        private GraphicsPath draw_border()
        {
            GraphicsPath g_path_border = new GraphicsPath();

            //设置路径
            for (int i = 0; i < 17; i++)
            {
                if (i % 2 != 0)
                {
                    g_path_border.AddRectangle(new Rectangle(i * 25 + 10, 10, 25, 25));
                    g_path_border.AddRectangle(new Rectangle(435, i * 25 + 10, 25, 25));
                }
            }
            g_path_border.AddRectangle(new Rectangle(10, 10, 25, 450));
            g_path_border.AddRectangle(new Rectangle(35, 435, 425, 25));

            return g_path_border;
        }
    }
}
