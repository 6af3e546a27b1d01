using System.Drawing;
using System.Drawing.Drawing2D;

namespace DrawBar
{
    /// <summary>
    /// Base for the bank patterns. Each subclass fills g_path in its constructor, and the main
    /// window fills that path in black.
    /// </summary>
    abstract class bank_parent
    {
        public GraphicsPath g_path = new GraphicsPath();

        /// <summary>
        /// Fills list_min to list_min + 19 distinct random cells from the interior grid of indexes
        /// 1 to size_x and 1 to size_y, on the 25 px grid offset by 10 px. Every interior holds
        /// more cells than that, so the retry loop always finds a free one.
        /// </summary>
        protected GraphicsPath draw_block(int size_x, int size_y, int list_min)
        {
            bool[,] change = new bool[size_x + 2, size_y + 2];
            System.Random r = new System.Random();
            int list_ch = list_min + r.Next(20);
            GraphicsPath g_path_block = new GraphicsPath();
            for (int i = 0; i < list_ch; i++)
            {
                int x;
                int y;
                // Draws again until an unused cell is found, so no square is added twice.
                do
                {
                    x = r.Next(size_x) + 1;
                    y = r.Next(size_y) + 1;
                }
                while (change[x, y] == true);
                change[x, y] = true;
                g_path_block.AddRectangle(new Rectangle(x * 25 + 10, y * 25 + 10, 25, 25));
            }
            return g_path_block;
        }
    }


}
