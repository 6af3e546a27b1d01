/*
 * Drives the print settings window opened from the main window's print button. It covers loading a
 * saved layout from guangda.hao, typing and dragging the picture's place and size in centimetres,
 * and printing, which saves the layout and must produce a PDF. xUnit builds a new instance for
 * each test, so each test gets its own shown main window.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DrawBar.Tests
{
    /// <summary>
    /// Print settings and printing, for the bank the main window starts on (光大银行, 1.5 × 0.6 cm).
    /// The tests call draw_main's print handler themselves, behind the licence check.
    /// </summary>
    public class PrintTests : WorkDirTest
    {
        private readonly draw_main main = new draw_main();

        public PrintTests()
        {
            main.Show();
        }

        private print_frame OpenSettings()
        {
            ((ToolStripButton)Get(main, "tsb_print")).PerformClick();
            // After the click, the settings window is read from main's private print_form_obj
            // field.
            return (print_frame)Get(main, "print_form_obj");
        }

        [Fact]
        public void Settings_open_with_a_saved_layout_of_four_numbers_else_the_defaults()
        {
            // Only the four-number layout is used. Text, too few fields, a bare minus sign and a
            // zero size each fall back to the whole default layout.
            foreach (string saved in new[] { null, "1|2|3|4", "1|x|3|4", "1|2|3", "-|2|3|4", "1|2|0|4" })
            {
                if (saved != null)
                {
                    File.WriteAllText("guangda.hao", saved);
                }
                using (print_frame settings = OpenSettings())
                {
                    bool used = saved == "1|2|3|4";
                    // Centimetres become pixels at 38.1 per cm, cut to whole pixels: 4 cm gives
                    // 152.4, so 152 px, and the default height of 0.6 cm gives 22.86, so 22 px.
                    Assert.Equal(used ? new Rectangle(38, 76, 114, 152) : new Rectangle(0, 0, 57, 22), settings.pic.Bounds);
                    Assert.Equal(used ? "3" : "1.5", settings.text_width.Text);
                    // In every case the picture's image has the same size as the picture.
                    Assert.Equal(settings.pic.Size, settings.pic.Image.Size);
                }
            }
        }

        [Fact]
        public void Typed_numbers_move_and_resize_the_picture_and_other_entries_are_skipped()
        {
            using (print_frame settings = OpenSettings())
            {
                settings.text_x.Text = "2";
                settings.text_y.Text = "1";
                settings.text_width.Text = "2";
                settings.text_height.Text = "0.5";
                Assert.Equal(new Rectangle(76, 38, 76, 19), settings.pic.Bounds);
                Assert.Equal(new Size(76, 19), settings.pic.Image.Size);
                // Each of these entries is skipped, including a comma as the decimal sign, and the
                // last accepted values stay in force.
                foreach (string entry in new[] { "", "abc", "1,5", "-", "." })
                {
                    settings.text_x.Text = entry;
                    settings.text_height.Text = entry;
                    Assert.Equal(new Rectangle(76, 38, 76, 19), settings.pic.Bounds);
                }
                // A zero height is skipped as well, so the image stays 76×19.
                settings.text_height.Text = "0";
                Assert.Equal(new Size(76, 19), settings.pic.Image.Size);
            }
        }

        [Fact]
        public void Dragging_the_picture_writes_its_place_back_in_cm()
        {
            using (print_frame settings = OpenSettings())
            {
                Raise(settings.pic, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                // With the left button held, the picture moves by the pointer's travel since the
                // press: (81−5, 43−5) = (76, 38) px from its default place at 0,0. The boxes then
                // show 76/38.1 ≈ 1.995 cm and 38/38.1 cm.
                Raise(settings.pic, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 81, 43, 0));
                Assert.Equal(76 / 38.1, double.Parse(settings.text_x.Text), 6);
                Assert.Equal(38 / 38.1, double.Parse(settings.text_y.Text), 6);
                Raise(settings.pic, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 81, 43, 0));
                // After the button is released, moving the pointer no longer drags the picture.
                Raise(settings.pic, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 200, 200, 0));
                Assert.Equal(76 / 38.1, double.Parse(settings.text_x.Text), 6);
            }
        }

        [Fact]
        public void Printing_saves_the_layout_prints_a_page_and_closes_the_settings()
        {
            string pdf_dir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            // Starting one second back leaves slack in the file time stamps.
            DateTime start = DateTime.Now.AddSeconds(-1);
            print_frame settings = OpenSettings();
            settings.text_x.Text = "1";
            settings.text_y.Text = "2";
            settings.text_width.Text = "";
            // With a blank width, print_start opens a different window and leaves the settings
            // window open and undisposed.
            WhileOpen<Form>(() => Call(main, "print_start", settings.button_print, EventArgs.Empty), box => Assert.NotSame(settings, box));
            Assert.False(settings.IsDisposed);
            settings.text_width.Text = "1.5";
            Call(main, "print_start", settings.button_print, EventArgs.Empty);
            // The layout is saved as x|y|width|height, and the height keeps its default of 0.6.
            Assert.Equal("1|2|1.5|0.6", File.ReadAllText("guangda.hao"));
            Assert.True(settings.IsDisposed);
            // The PDF may appear after the handler returns, so the directory is polled for up to
            // 300 × 100 ms = 30 s.
            for (int i = 0; i < 300 && !NewPdf(pdf_dir, start); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(NewPdf(pdf_dir, start), "no new PDF in " + pdf_dir);
        }

        private static bool NewPdf(string dir, DateTime since)
        {
            // Only a non-empty PDF written after the start counts, so an older file or one still
            // empty is ignored.
            return Directory.Exists(dir) && new DirectoryInfo(dir).GetFiles("*.pdf").Any(f => f.LastWriteTime > since && f.Length > 0);
        }

        private static void Raise(Control control, string method, MouseEventArgs e)
        {
            // Invokes the protected OnMouse… method by reflection, which raises the control's
            // mouse event as real input would.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
        }

        public override void Dispose()
        {
            // The main window is disposed before the base class restores the previous directory
            // and deletes the test directory.
            main.Dispose();
            base.Dispose();
        }
    }
}
