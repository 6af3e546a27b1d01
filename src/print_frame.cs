/*
 * Print settings window that previews the pattern bitmap at a chosen size and position in
 * centimetres. It keeps those values in the text boxes that draw_main reads when printing. The
 * constructor picks a file name and default size from bank_no and overrides them from a saved
 * ".hao" file when that file is valid. It then builds the scaled preview and the controls, and
 * shows itself. Dragging the preview writes its new spot into the left and top boxes; editing
 * those boxes moves it, and editing width or height rebuilds it from the original bitmap. Every
 * conversion uses 38.1 px per cm, and draw_main attaches the print button's action.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO;

namespace DrawBar
{
    class print_frame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Base name of the saved layout file, set per bank_no; draw_main appends ".hao" when it
        /// saves.
        /// </summary>
        public string file_name;
        public PictureBox pic;
        public TextBox text_x;
        public TextBox text_y;
        public TextBox text_height;
        public TextBox text_width;
        public Button button_print;
        public Label label_x;
        public Label label_y;
        public Label label_width;
        public Label label_height;
        public Label label_cm;
        public Label label_cm2;
        public Label label_cm3;
        public Label label_cm4;
        /// <summary>
        /// Full-size panel bitmap, kept so each resize scales from the original rather than from an
        /// earlier scaled copy.
        /// </summary>
        private Bitmap bmp1;
        private Bitmap bmp2;
        /// <summary>
        /// Draws onto bmp2; the two are replaced together whenever the size changes.
        /// </summary>
        private Graphics g_bmp;
        /// <summary>
        /// Drag state: now_x and now_y hold the press point inside the preview, which stays under
        /// the pointer while dragging.
        /// </summary>
        private bool bool_mouse_down = false;
        private int now_x = 0;
        private int now_y = 0;

        public print_frame(Bitmap bmp, int bank_no)
        {
            bmp1 = bmp;
            double list_x = 0;
            double list_y = 0;
            double list_width = 0;
            double list_height = 0;
            // Default size in cm for each layout, at position 0, 0.
            switch (bank_no)
            {
                case 0:
                    file_name = "jiaotong";
                    list_width = 1.3;
                    list_height = 0.8;
                    break;
                case 1:
                    file_name = "guangda";
                    list_width = 1.5;
                    list_height = 0.6;
                    break;
                case 2:
                    file_name = "jianshe";
                    list_width = 0.9;
                    list_height = 0.9;
                    break;
                case 3:
                    file_name =  "gongshang";
                    list_width = 0.95;
                    list_height = 0.95;
                    break;
            }
            // OpenOrCreate makes an empty file on first use; ReadToEnd then returns "", Split
            // yields one field, and the defaults stay.
            FileStream file_text = new FileStream(file_name + ".hao", FileMode.OpenOrCreate);
            StreamReader read_text = new StreamReader(file_text, System.Text.Encoding.Default);
            string read_hao = read_text.ReadToEnd();
            string[] read_str = read_hao.Split('|');
            read_text.Close();
            file_text.Close();

            // An optional sign, then digits with at most one point and at least one digit: "1.5",
            // "-.5" and "3." pass, while "", "+", "." and "1e3" fail.
            string regularExpr = "^([+-]?)(?=[.]?\\d)\\d*[.]?\\d*$"; //匹配数字的正则表达式  
            System.Text.RegularExpressions.Regex number_regex = new System.Text.RegularExpressions.Regex(regularExpr);
            // The saved layout is used only when it has exactly four "|"-separated fields that all
            // pass the number pattern, and its size gives at least a pixel. Otherwise the defaults
            // stay.
            if (read_str.Length == 4)
            {
                if (number_regex.IsMatch(read_str[0]) && number_regex.IsMatch(read_str[1]) && number_regex.IsMatch(read_str[2]) && number_regex.IsMatch(read_str[3])
                    && (int)(Double.Parse(read_str[2]) * 38.1) >= 1 && (int)(Double.Parse(read_str[3]) * 38.1) >= 1)
                {
                    list_x = Double.Parse(read_str[0]);
                    list_y = Double.Parse(read_str[1]);
                    list_width = Double.Parse(read_str[2]);
                    list_height = Double.Parse(read_str[3]);
                }
            }

            // 38.1 px per cm, truncated: a width of 0.95 cm gives 36.195, so the preview is 36 px
            // wide.
            int width = (int)(list_width * 38.1);
            int height = (int)(list_height * 38.1);
            bmp2 = new Bitmap(width, height);
            g_bmp = System.Drawing.Graphics.FromImage(bmp2);
            // Scales the whole panel bitmap into the preview size.
            g_bmp.DrawImage(bmp, new Rectangle(0, 0, width, height), new Rectangle(0, 0, bmp.Size.Width, bmp.Size.Height), GraphicsUnit.Pixel);

            pic = new PictureBox();
            text_x = new TextBox();
            text_y = new TextBox();
            text_width = new TextBox();
            text_height = new TextBox();
            label_x = new Label();
            label_y = new Label();
            label_width = new Label();
            label_height = new Label();
            label_cm = new Label();
            label_cm2 = new Label();
            label_cm3 = new Label();
            label_cm4 = new Label();
            button_print = new Button();

            // Example: a saved left of 2 cm places the preview at x = 76, with 76.2 truncated.
            pic.Location = new Point((int)(list_x * 38.1), (int)(list_y * 38.1));
            pic.Size = new Size(width, height);
            pic.MouseDown += new MouseEventHandler(pic_Move_down);
            pic.MouseUp += new MouseEventHandler(pic_Move_up);
            pic.MouseLeave +=new EventHandler(pic_Move_out);
            pic.MouseMove += new MouseEventHandler(pic_Move);
            pic.Image = bmp2;

            text_x.Size = new Size(80, 9);
            text_x.Location = new Point(655, 462);
            text_x.Font = new Font("宋体", 11);
            // Text is set before the handler is attached, so filling the box in the constructor
            // does not move or resize the preview.
            text_x.Text = list_x.ToString();
            text_x.TextChanged += new EventHandler(update_local);

            text_y.Size = new Size(80, 9);
            text_y.Location = new Point(655, 487);
            text_y.Font = new Font("宋体", 11);
            text_y.Text = list_y.ToString();
            text_y.TextChanged += new EventHandler(update_local);

            text_width.Size = new Size(80, 9);
            text_width.Location = new Point(37, 462);
            text_width.Font = new Font("宋体", 11);
            text_width.Text = list_width.ToString();
            text_width.TextChanged += new EventHandler(update_size);

            text_height.Size = new Size(80,9);
            text_height.Location = new Point(37,487);
            text_height.Font = new Font("宋体", 11);
            text_height.Text = list_height.ToString();
            text_height.TextChanged += new EventHandler(update_size);

            label_x.Location = new Point(618, 464);
            label_x.Font = new Font("黑体", 12);
            label_x.Text = "左：";

            label_y.Location = new Point(618, 491);
            label_y.Font = new Font("黑体", 12);
            label_y.Text = "上：";

            label_width.Font = new Font("黑体", 12);
            label_width.Text = "宽：";
            label_width.Location = new Point(0, 464);

            label_height.Font = new Font("黑体", 12);
            label_height.Text = "高：";
            label_height.Location = new Point(0, 491);

            label_cm.Location = new Point(735, 464);
            label_cm.Font = new Font("黑体", 12);
            label_cm.Text = "cm";

            label_cm2.Location = new Point(735, 491);
            label_cm2.Font = new Font("黑体", 12);
            label_cm2.Text = "cm";

            label_cm3.Location = new Point(117, 464);
            label_cm3.Font = new Font("黑体", 12);
            label_cm3.Text = "cm";

            label_cm4.Location = new Point(117, 491);
            label_cm4.Font = new Font("黑体", 12);
            label_cm4.Text = "cm";

            button_print.Size = new Size(80, 20);
            button_print.Location = new Point(693, 520);
            button_print.Text = "打印二维码";

            Diskser ds = new Diskser();
            // Printing stays disabled unless the two Diskser values are equal.
            if (ds.GetHardDiskID() != ds.GetSnCode())
            {
                button_print.Enabled = false;
            }



            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(draw_main));

            //Form表单属性
            this.Size = new Size(800, 600);
            this.Text = "二维码打印设置";
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));

            this.Controls.Add(pic);
            this.Controls.Add(text_x);
            this.Controls.Add(text_y);
            this.Controls.Add(text_width);
            this.Controls.Add(text_height);
            this.Controls.Add(label_x);
            this.Controls.Add(label_y);
            this.Controls.Add(label_width);
            this.Controls.Add(label_height);
            this.Controls.Add(label_cm);
            this.Controls.Add(label_cm2);
            this.Controls.Add(label_cm3);
            this.Controls.Add(label_cm4);
            this.Controls.Add(button_print);

            this.StartPosition = FormStartPosition.CenterScreen;

            // Shown modeless from the constructor, so the caller gets back an open window and can
            // attach its own handler to button_print.
            this.Show();
        }

        private void pic_Move_down(object sender, MouseEventArgs e)
        {
            // Coordinates are relative to the preview, so this is the grab point inside it.
            bool_mouse_down = true;
            now_x = e.X;
            now_y = e.Y;
        }

        private void pic_Move_up(object sender, MouseEventArgs e)
        {
            bool_mouse_down = false;
        }

        private void pic_Move_out(object sender, EventArgs e)
        {
            bool_mouse_down = false;
        }


        private void pic_Move(object sender, MouseEventArgs e)
        {
            if (bool_mouse_down)
            {
                // Example: grabbed at (10, 10) with the pointer now at (15, 12). The diff is (-5,
                // -2), so the preview moves 5 right and 2 down, bringing the grab point back under
                // the pointer.
                int diff_x = now_x - e.X;
                int diff_y = now_y - e.Y;
                pic.Location = new Point(pic.Location.X - diff_x, pic.Location.Y - diff_y);
                double locat_x = pic.Location.X / 38.1;
                double locat_y = pic.Location.Y / 38.1;
                // Setting text_x fires update_local with the old text_y. Setting text_y then fires
                // it again with both new values, so the final Location is re-derived from the cm
                // text.
                text_x.Text = locat_x.ToString();
                text_y.Text = locat_y.ToString();
            }
        }

        private void update_local(object sender, EventArgs e)
        {
            double x_hao = 0;
            double y_hao = 0;
            string regularExpr = "^([+-]?)(?=[.]?\\d)\\d*[.]?\\d*$"; //匹配数字的正则表达式  
            System.Text.RegularExpressions.Regex number_regex = new System.Text.RegularExpressions.Regex(regularExpr);
            string x = text_x.Text;
            string y = text_y.Text;
            // The pattern needs a digit, so a lone sign or point is skipped like an empty box.
            if (!string.IsNullOrEmpty(x) && !string.IsNullOrEmpty(y))
            {
                if (number_regex.IsMatch(x) && number_regex.IsMatch(y))
                {
                    x_hao = Double.Parse(x) * 38.1;
                    y_hao = Double.Parse(y) * 38.1;
                    // Example: a left of "2" gives 76.2, placed at x = 76. Invalid or half-typed
                    // entries leave the preview where it is.
                    pic.Location = new Point((int)x_hao, (int)y_hao);
                }
            }
        }

        private void update_size(object sender, EventArgs e)
        {
            double width = 0;
            double height = 0;
            string regularExpr = "^([+-]?)(?=[.]?\\d)\\d*[.]?\\d*$"; //匹配数字的正则表达式  
            System.Text.RegularExpressions.Regex number_regex = new System.Text.RegularExpressions.Regex(regularExpr);
            string w = text_width.Text;
            string h = text_height.Text;
            // Both boxes must be non-empty, pass the number pattern and give at least a pixel
            // before the bitmap is resized.
            if ((w != "") && (h != ""))
            {
                if (number_regex.IsMatch(w) && number_regex.IsMatch(h))
                {
                    width = Double.Parse(w) * 38.1;
                    height = Double.Parse(h) * 38.1;
                    // Example: "0.02" gives 0.762, which truncates to 0, so the old preview is
                    // kept, since a Bitmap needs a positive size.
                    if ((int)width < 1 || (int)height < 1)
                    {
                        return;
                    }
                    // The Graphics is disposed before the bitmap it draws on; both are rebuilt
                    // just below.
                    g_bmp.Dispose();
                    bmp2.Dispose();


                    //注意以上两条的顺序

                    bmp2 = new Bitmap((int)width, (int)height);
                    g_bmp = System.Drawing.Graphics.FromImage(bmp2);
                    // The source is always the full bmp1, so shrinking and then enlarging gives
                    // the same result as a single resize.
                    g_bmp.DrawImage(bmp1, new Rectangle(0, 0, (int)width, (int)height), new Rectangle(0, 0, bmp1.Size.Width, bmp1.Size.Height), GraphicsUnit.Pixel);

                    pic.Size = new Size((int)width, (int)height);
                    pic.Image = bmp2;
                }
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // print_frame
            // 
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "print_frame";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.print_frame_Load);
            this.ResumeLayout(false);

        }

        private void print_frame_Load(object sender, EventArgs e)
        {

        }


    }
}
