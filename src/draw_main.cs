/*
 * Main window that draws a random square-cell pattern for one of four layouts and sends it to
 * printing. A toolbar click sets bank_no and the panel size, then repaints. Each paint of
 * panel_main builds a new pattern object for bank_no, adding a ring and a circle of dots for
 * layout 0, so graphics_class holds whatever was last drawn. The print button renders those paths
 * into a panel-sized bitmap and opens print_frame. That window's own button runs print_start,
 * which saves the layout and prints the same paths, scaled and moved to the chosen spot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Management;
using System.IO;

namespace DrawBar
{
    public class draw_main : System.Windows.Forms.Form
    {
        private Button button_print;
        private Random r = new Random();
        private Panel panel_main;
        /// <summary>
        /// 0 to 3, one per layout; selects the pattern class in panel_main_Paint, whether printing
        /// adds the ring and dots, and the file name and default size in print_frame.
        /// </summary>
        private int bank_no = 1;
        /// <summary>
        /// Starts as a guangda pattern to match bank_no 1 before the first paint; each paint then
        /// replaces it.
        /// </summary>
        private bank_parent graphics_class = new guangda();
        /// <summary>
        /// One dot per degree from 0 to 360, so the first and last land on about the same spot.
        /// Entries stay null until a layout-0 paint fills them, and they are read only when bank_no
        /// is 0.
        /// </summary>
        private GraphicsPath[] c_path = new GraphicsPath[361];
        private GraphicsPath n_path;
        private print_frame print_form_obj;
        private Label label_choose_bank;
        private System.Windows.Forms.Label label_ps;
        private ToolStrip toolStrip1;
        private ToolStripButton tsb_reg;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsb_guangda;
        private ToolStripButton tsb_jianshe;
        private ToolStripButton tsb_gongshang;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsb_print;
        private ToolStripButton tsb_jiaotong;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(draw_main));
            this.button_print = new System.Windows.Forms.Button();
            this.panel_main = new System.Windows.Forms.Panel();
            this.label_choose_bank = new System.Windows.Forms.Label();
            this.label_ps = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsb_reg = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_jiaotong = new System.Windows.Forms.ToolStripButton();
            this.tsb_guangda = new System.Windows.Forms.ToolStripButton();
            this.tsb_jianshe = new System.Windows.Forms.ToolStripButton();
            this.tsb_gongshang = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_print = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_print
            // 
            this.button_print.Location = new System.Drawing.Point(536, 9);
            this.button_print.Name = "button_print";
            this.button_print.Size = new System.Drawing.Size(99, 42);
            this.button_print.TabIndex = 2;
            this.button_print.UseVisualStyleBackColor = true;
            // 
            // panel_main
            // 
            this.panel_main.BackColor = System.Drawing.Color.White;
            this.panel_main.Location = new System.Drawing.Point(11, 59);
            this.panel_main.Name = "panel_main";
            this.panel_main.Size = new System.Drawing.Size(868, 484);
            this.panel_main.TabIndex = 0;
            this.panel_main.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_main_Paint);
            // 
            // label_choose_bank
            // 
            this.label_choose_bank.AutoSize = true;
            this.label_choose_bank.Font = new System.Drawing.Font("华文新魏", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_choose_bank.Location = new System.Drawing.Point(12, 21);
            this.label_choose_bank.Name = "label_choose_bank";
            this.label_choose_bank.Size = new System.Drawing.Size(72, 17);
            this.label_choose_bank.TabIndex = 4;
            this.label_choose_bank.Text = "选择银行";
            // 
            // label_ps
            // 
            this.label_ps.Location = new System.Drawing.Point(10, 270);
            this.label_ps.Name = "label_ps";
            this.label_ps.Size = new System.Drawing.Size(101, 47);
            this.label_ps.TabIndex = 9;
            this.label_ps.Text = "注：现在是试用版，只可预览不可打印";
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_reg,
            this.toolStripSeparator1,
            this.tsb_jiaotong,
            this.tsb_guangda,
            this.tsb_jianshe,
            this.tsb_gongshang,
            this.toolStripSeparator2,
            this.tsb_print});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(891, 56);
            this.toolStrip1.TabIndex = 9;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsb_reg
            // 
            this.tsb_reg.Image = ((System.Drawing.Image)(resources.GetObject("tsb_reg.Image")));
            this.tsb_reg.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_reg.Name = "tsb_reg";
            this.tsb_reg.Size = new System.Drawing.Size(60, 53);
            this.tsb_reg.Text = "软件注册";
            this.tsb_reg.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsb_reg.Click += new System.EventHandler(this.button_reg_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 56);
            // 
            // tsb_jiaotong
            // 
            this.tsb_jiaotong.Image = ((System.Drawing.Image)(resources.GetObject("tsb_jiaotong.Image")));
            this.tsb_jiaotong.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_jiaotong.Name = "tsb_jiaotong";
            this.tsb_jiaotong.Size = new System.Drawing.Size(60, 53);
            this.tsb_jiaotong.Text = "交通银行";
            this.tsb_jiaotong.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsb_jiaotong.ToolTipText = "交通银行";
            this.tsb_jiaotong.Click += new System.EventHandler(this.button_rebuild_Click);
            // 
            // tsb_guangda
            // 
            this.tsb_guangda.Image = ((System.Drawing.Image)(resources.GetObject("tsb_guangda.Image")));
            this.tsb_guangda.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_guangda.Name = "tsb_guangda";
            this.tsb_guangda.Size = new System.Drawing.Size(60, 53);
            this.tsb_guangda.Text = "光大银行";
            this.tsb_guangda.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsb_guangda.Click += new System.EventHandler(this.button_rebuild_Click);
            // 
            // tsb_jianshe
            // 
            this.tsb_jianshe.Image = ((System.Drawing.Image)(resources.GetObject("tsb_jianshe.Image")));
            this.tsb_jianshe.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_jianshe.Name = "tsb_jianshe";
            this.tsb_jianshe.Size = new System.Drawing.Size(60, 53);
            this.tsb_jianshe.Text = "建设银行";
            this.tsb_jianshe.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsb_jianshe.Click += new System.EventHandler(this.button_rebuild_Click);
            // 
            // tsb_gongshang
            // 
            this.tsb_gongshang.Image = ((System.Drawing.Image)(resources.GetObject("tsb_gongshang.Image")));
            this.tsb_gongshang.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_gongshang.Name = "tsb_gongshang";
            this.tsb_gongshang.Size = new System.Drawing.Size(60, 53);
            this.tsb_gongshang.Text = "工商银行";
            this.tsb_gongshang.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsb_gongshang.Click += new System.EventHandler(this.button_rebuild_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 56);
            // 
            // tsb_print
            // 
            this.tsb_print.Image = ((System.Drawing.Image)(resources.GetObject("tsb_print.Image")));
            this.tsb_print.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_print.Name = "tsb_print";
            this.tsb_print.Size = new System.Drawing.Size(72, 53);
            this.tsb_print.Text = "打印二维码";
            this.tsb_print.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsb_print.Click += new System.EventHandler(this.button_print_Click);
            // 
            // draw_main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(891, 555);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.label_choose_bank);
            this.Controls.Add(this.panel_main);
            this.Controls.Add(this.button_print);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "draw_main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "创新支票二维码生成系统 V1.1  www.vendor.example QQ:12345678";
            this.Load += new System.EventHandler(this.draw_main_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public draw_main()
        {
            InitializeComponent();
        }

        private void button_rebuild_Click(object sender, EventArgs e)
        {
            ToolStripButton rbtn = (ToolStripButton)sender;
            // Refresh repaints at once, so the pattern for the new bank_no is built before any
            // print reads graphics_class or n_path. The 475 by 475 size fits gongshang's grid,
            // which ends at 460 px.
            if (rbtn == tsb_jiaotong)
            {
                panel_main.Size = new System.Drawing.Size(675, 425);
                bank_no = 0;
                panel_main.Refresh();
            }
            else if (rbtn == tsb_guangda)
            {
                panel_main.Size = new System.Drawing.Size(730, 325);
                bank_no = 1;
                panel_main.Refresh();
            }
            else if (rbtn == tsb_jianshe)
            {
                panel_main.Size = new System.Drawing.Size(475, 475);
                bank_no = 2;
                panel_main.Refresh();
            }
            else if (rbtn == tsb_gongshang)
            {
                panel_main.Size = new System.Drawing.Size(475, 475);
                bank_no = 3;
                panel_main.Refresh();
            }
        }

        private void button_print_Click(object sender, EventArgs e)
        {
            // The bitmap is panel-sized so the whole pattern fits at 1:1; print_frame keeps it as
            // the source for every preview size.
            Bitmap bmp = new Bitmap(panel_main.Size.Width, panel_main.Size.Height);
            Graphics g_bmp = System.Drawing.Graphics.FromImage(bmp);
            SolidBrush sb = new SolidBrush(Color.Black);
            g_bmp.Clear(Color.White);
            g_bmp.FillPath(sb, graphics_class.g_path);
            if (bank_no == 0)
            {
                g_bmp.FillPath(sb, n_path);
                for (int i = 0; i < c_path.Length; i++)
                {
                    g_bmp.FillPath(sb, c_path[i]);
                }
            }
            g_bmp.Dispose();
            sb.Dispose();

            // print_frame shows itself from its constructor, so the window is already open when
            // print_start is hooked to its button.
            print_form_obj = new print_frame(bmp, bank_no);
            print_form_obj.button_print.Click += new EventHandler(print_start);
        }

        /// <summary>
        /// Saves the layout first, so it is stored even if printing fails. It then prints and
        /// closes the settings window, or, when an entry is not a number, says so and leaves the
        /// window open.
        /// </summary>
        private void print_start(object sender, EventArgs e)
        {
            // Written as left|top|width|height in cm, the four fields print_frame's constructor
            // reads back from this file.
            string write_hao = print_form_obj.text_x.Text + "|" + print_form_obj.text_y.Text + "|" + print_form_obj.text_width.Text + "|" + print_form_obj.text_height.Text;
            FileStream file_text = new FileStream(print_form_obj.file_name + ".hao", FileMode.Create);
            StreamWriter write_text = new StreamWriter(file_text, System.Text.Encoding.Default);
            write_text.Write(write_hao);
            write_text.Close();
            file_text.Close();

            try
            {
                PrintDocument pd = new PrintDocument();
                pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);

                PrinterResolution r = new PrinterResolution();
                r.Kind = PrinterResolutionKind.Medium;
                // The number parsing runs inside pd_PrintPage, so a box that is not a number
                // surfaces here as a FormatException.
                pd.Print();
            }
            catch (FormatException)
            {
                MessageBox.Show("左、上、宽、高须填数字。");
                return;
            }
            finally
            {
            }
            print_form_obj.Close();
            // Repainting builds a fresh pattern, replacing the paths that pd_PrintPage transformed
            // in place.
            panel_main.Refresh();
        }

        private void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
        {
            float left_x = ev.MarginBounds.Left;
            float left_y = ev.MarginBounds.Top;
            // Centimetres become page units: width and height × 40, left and top × 400. Translate
            // is prepended, so the shift is applied before the scale and is multiplied by the
            // zoom. Example for a 475 px panel: width 0.95 gives w = 38 and w_zoom = 0.08; left 1
            // gives x = 400, which moves the pattern 400 × 0.08 = 32 units right.
            int x = (int)(Double.Parse(print_form_obj.text_x.Text) * 400);
            int y = (int)(Double.Parse(print_form_obj.text_y.Text) * 400);
            float w = float.Parse(print_form_obj.text_width.Text) * 40;
            float h = float.Parse(print_form_obj.text_height.Text) * 40;
            SolidBrush sb = new SolidBrush(Color.Black);

            System.Drawing.Drawing2D.Matrix m = new System.Drawing.Drawing2D.Matrix();
            float w_zoom = w / panel_main.Size.Width;
            float h_zoom = h / panel_main.Size.Height;
            m.Scale(w_zoom, h_zoom);
            m.Translate(x, y);
            // Transform changes the stored pattern itself.
            graphics_class.g_path.Transform(m);
            ev.Graphics.FillPath(sb, graphics_class.g_path);

            if (bank_no == 0)
            {
                n_path.Transform(m);
                ev.Graphics.FillPath(sb, n_path);
                for (int i = 0; i < c_path.Length; i++)
                {
                    c_path[i].Transform(m);
                    ev.Graphics.FillPath(sb, c_path[i]);
                }
            }
        }

        private void panel_main_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            SolidBrush sb = new SolidBrush(Color.Black);
            Graphics g_panel = panel_main.CreateGraphics();
            // A paint for only part of the panel (a resize under Mono, a tooltip) still draws the
            // whole new pattern, so the old one is wiped first, else the two show as one.
            g_panel.Clear(panel_main.BackColor);
            switch (bank_no)
            {
                case 0:
                    // Every paint, even one for part of the panel, creates a new pattern object,
                    // so patterns built by draw_block get new random cells on each repaint.
                    graphics_class = new jiaotong();
                    //结合交通银行图案在画个插图
                    n_path = new GraphicsPath();
                    // Both circles share the centre (352.5, 212.5). With the path's default
                    // alternate fill, the inner circle cuts a hole, leaving a 20 px ring.
                    n_path.AddEllipse(new Rectangle(new Point(220, 80), new Size(265, 265)));
                    n_path.AddEllipse(new Rectangle(new Point(240, 100), new Size(225, 225)));
                    g_panel.FillPath(sb, n_path);
                    for (int i = 0; i < c_path.Length; i++)
                    {
                        c_path[i] = new GraphicsPath();
                        int _width = r.Next(3) + 8;
                        int offset_x = r.Next(4) - 2;
                        int offset_y = r.Next(4) - 2;
                        // Point i of a radius-112 circle around (350, 210), jittered by -2 to 1
                        // px. For i = 0, cos is 1, so _x is 460 to 463 and _y is 208 to 211, and
                        // the dot is 8 to 10 px wide.
                        int _x = (int)(Math.Floor(Math.Cos(i * Math.PI / 180) * 112) + offset_x) + 350;
                        int _y = (int)(Math.Floor(Math.Sin(i * Math.PI / 180) * 112) + offset_y) + 210;
                        c_path[i].AddEllipse(new Rectangle(new Point(_x, _y), new Size(_width, _width)));
                        g_panel.FillPath(sb, c_path[i]);
                    }
                    break;

                case 1:
                    graphics_class = new guangda();
                    break;

                case 2:
                    graphics_class = new jianshe();
                    break;

                case 3:
                    graphics_class = new gongshang();
                    break;
            }
            g_panel.FillPath(sb, graphics_class.g_path);
            g_panel.Dispose();
            sb.Dispose();
        }

        private void button_reg_Click(object sender, EventArgs e)
        {
            reg R = new reg();
            R.ShowDialog();
        }

        /// <summary>
        /// Joins the volume serial numbers that WMI reports for logical disks C: and D:, in the
        /// order WMI lists them. The result is empty if neither disk is present.
        /// </summary>
        internal static string GetHD()
        {
            string Information = "";
            ManagementClass MClass = new ManagementClass
            ("win32_logicaldisk");
            ManagementObjectCollection MObject = MClass.GetInstances();
            foreach (ManagementObject m in MObject)
            {
                if (m["DeviceID"].ToString() == "C:" || m["DeviceID"].ToString() == "D:")
                {
                    Information += m["VolumeSerialNumber"].ToString();
                }
            }
            return Information;
        }

        private void draw_main_Load(object sender, EventArgs e)
        {
            Diskser ds = new Diskser();
            // The toolbar print button is set visible when the two Diskser values match.
            if (ds.GetHardDiskID() == ds.GetSnCode())
            {
                tsb_print.Visible = true;
            }
        }
    }
}
