using System.Drawing;
using System.Drawing.Drawing2D;

namespace DrawBar
{
    /// <summary>
    /// Pattern on a 25 px grid offset by 10 px. The border and the 24×14 interior together span
    /// 650×400 px, inside the 675×425 panel of this bank. The main window adds the ring and dots.
    /// </summary>
    class jiaotong : bank_parent
    {
        public jiaotong()
        {
            g_path.AddPath(draw_border(), false);
            g_path.AddPath(draw_block(24, 14, 197), false);
        }

        /// <summary>
        /// Along the left and bottom edges, only odd cells are filled. The top row and right column
        /// are solid bars.
        /// </summary>
        private GraphicsPath draw_border()
        {
            GraphicsPath g_path_border = new GraphicsPath();

            //设置路径
            for (int i = 0; i < 25; i++)
            {
                if (i % 2 != 0)
                {
                    g_path_border.AddRectangle(new Rectangle(i * 25 + 10, 385, 25, 25));
                }
            }
            for (int i = 0; i < 15; i++)
            {
                if (i % 2 != 0)
                {
                    g_path_border.AddRectangle(new Rectangle(10, i * 25 + 10, 25, 25));
                }
            }
            g_path_border.AddRectangle(new Rectangle(10, 10, 650, 25));
            g_path_border.AddRectangle(new Rectangle(635, 35, 25, 375));

            return g_path_border;
        }
    }
}
