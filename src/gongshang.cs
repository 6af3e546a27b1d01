/*
 * Builds a cell pattern on the 25 px grid: a border around 16 by 16 interior cells, of which 150
 * to 169 are filled at random.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DrawBar
{
    class gongshang : bank_parent
    {
        public gongshang()
        {
            g_path.AddPath(draw_border(), false);
            g_path.AddPath(draw_block(16, 16, 150), false);
        }

        private GraphicsPath draw_border()
        {
            GraphicsPath g_path_border = new GraphicsPath();
           
            //设置路径
            for (int i = 0; i < 17; i++)
            {
                // Odd i from 1 to 15 puts eight cells along the top and eight down the left,
                // alternating with gaps; the bottom and right edges are solid bars.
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
    }
}
