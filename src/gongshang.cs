using System.Drawing;
using System.Drawing.Drawing2D;

namespace DrawBar
{
    /// <summary>
    /// Pattern on a 25 px grid offset by 10 px. The border and the 16×16 interior together span 450
    /// px on each side.
    /// </summary>
    class gongshang : bank_parent
    {
        public gongshang()
        {
            g_path.AddPath(draw_border(), false);
            g_path.AddPath(draw_block(), false);
        }

        /// <summary>
        /// Along the top and left edges, only odd cells are filled. The bottom row and right column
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
                    g_path_border.AddRectangle(new Rectangle(10, i * 25 + 10, 25, 25));
                }
            }
           g_path_border.AddRectangle(new Rectangle(10, 435, 450, 25));
           g_path_border.AddRectangle(new Rectangle(435, 10, 25, 425));
        
            return g_path_border;
        }

        /// <summary>
        /// Fills 150 to 169 distinct random cells from the interior grid of indexes 1 to 16. There
        /// are 256 cells, so the retry loop always finds a free one.
        /// </summary>
        private GraphicsPath draw_block()
        {
            bool[,] change = new bool[18, 18];
            System.Random r = new System.Random();
            int list_ch = 150 + r.Next(20);
            GraphicsPath g_path_block = new GraphicsPath();
            for (int i = 0; i < list_ch; i++)
            {
                int x;
                int y;
                // Draws again until an unused cell is found, so no square is added twice.
                do
                {
                    x = r.Next(16) + 1;
                    y = r.Next(16) + 1;
                }
                while (change[x, y] == true);
                change[x, y] = true;
                g_path_block.AddRectangle(new Rectangle(x * 25 + 10, y * 25 + 10, 25, 25));
            }
            return g_path_block;
        }
    }
}
