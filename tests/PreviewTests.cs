/*
 * Checks the preview: startup reaches a main window that paints without errors, each bank button
 * resizes the panel and puts a freshly built pattern inside it, and no pattern's rectangles share
 * a 25 px cell. The window's private fields, such as graphics_class and panel_main, are read by
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DrawBar.Tests
{
    public class PreviewTests : WorkDirTest
    {
        [Fact]
        public void Start_runs_the_licence_check_and_paints_the_first_bank()
        {
            Exception thrown = null;
            // While this handler is attached, an exception from an event handler in the message
            // loop, such as painting, is stored here rather than shown in a dialog, and is checked
            // after the window closes.
            ThreadExceptionEventHandler handler = (s, e) => thrown = e.Exception;
            Application.ThreadException += handler;
            // Main takes no arguments and blocks in the application loop until WhileOpen closes
            // the main window.
            WhileOpen<draw_main>(
                () => typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null),
                main =>
                {
                    // Refresh paints the panel at once; the assertions show that painting replaces
                    // graphics_class with a new guangda object.
                    bank_parent first = (bank_parent)Get(main, "graphics_class");
                    ((Panel)Get(main, "panel_main")).Refresh();
                    Assert.IsType<guangda>(Get(main, "graphics_class"));
                    Assert.NotSame(first, Get(main, "graphics_class"));
                });
            Application.ThreadException -= handler;
            Assert.Null(thrown);
        }

        [Fact]
        public void Each_bank_button_sizes_the_panel_and_paints_a_new_pattern_inside_it()
        {
            using (draw_main main = new draw_main())
            {
                main.Show();
                Panel panel = (Panel)Get(main, "panel_main");
                var banks = new[]
                {
                    Tuple.Create("tsb_jiaotong", new Size(675, 425), typeof(jiaotong)),
                    Tuple.Create("tsb_guangda", new Size(730, 325), typeof(guangda)),
                    Tuple.Create("tsb_jianshe", new Size(475, 475), typeof(jianshe)),
                    Tuple.Create("tsb_gongshang", new Size(475, 475), typeof(gongshang)),
                };
                foreach (var bank in banks)
                {
                    ToolStripButton button = (ToolStripButton)Get(main, bank.Item1);
                    button.PerformClick();
                    bank_parent pattern = (bank_parent)Get(main, "graphics_class");
                    Assert.Equal(bank.Item2, panel.Size);
                    Assert.IsType(bank.Item3, pattern);
                    // The path's rounded bounds must fit the panel. For example, jiaotong's path
                    // spans x 10 to 660 and y 10 to 410 inside its 675×425 panel.
                    Assert.True(new Rectangle(Point.Empty, panel.Size).Contains(Rectangle.Round(pattern.g_path.GetBounds())), bank.Item1);
                    // Clicking the same bank again still builds a new pattern object.
                    button.PerformClick();
                    Assert.NotSame(pattern, Get(main, "graphics_class"));
                }
            }
        }

        /// <summary>
        /// The path fills in alternate mode, so a cell added twice, or over the border, would show as
        /// a white hole.
        /// </summary>
        [Fact]
        public void No_pattern_covers_a_cell_twice()
        {
            foreach (bank_parent pattern in new bank_parent[] { new jiaotong(), new guangda(), new jianshe(), new gongshang() })
            {
                HashSet<Point> cells = new HashSet<Point>();
                PointF[] points = pattern.g_path.PathPoints;
                // Each rectangle adds four points to the path, so each group of four rebuilds one
                // closed rectangle. Type 129 is a line that also closes the figure.
                for (int i = 0; i < points.Length; i += 4)
                {
                    RectangleF rect = new GraphicsPath(new[] { points[i], points[i + 1], points[i + 2], points[i + 3] }, new byte[] { 0, 1, 1, 129 }).GetBounds();
                    // Each rectangle is split into 25 px cells keyed by their top-left corner.
                    // Guangda's top bar (10,10,700,25) gives cells at x = 10, 35, …, 685, so a
                    // right-column cell at i = 0, at 685,10, would repeat one.
                    for (float x = rect.Left; x < rect.Right; x += 25)
                    {
                        for (float y = rect.Top; y < rect.Bottom; y += 25)
                        {
                            Assert.True(cells.Add(new Point((int)x, (int)y)), pattern.GetType().Name + " covers twice the cell at " + x + "," + y);
                        }
                    }
                }
            }
        }
    }
}
