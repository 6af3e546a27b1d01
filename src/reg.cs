using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DrawBar
{
    /// <summary>
    /// Registration dialog. It shows the machine code to send to the vendor and saves the
    /// registration code that the vendor sends back, where Diskser reads it.
    /// </summary>
    class reg : System.Windows.Forms.Form
    {
        public TextBox text_machine;
        public TextBox text_sn;
        public Button button_reg;
        public Label label_machine;
        public Label label_sn;
        public Label label_result;

        public reg()
        {
            text_machine = new TextBox();
            text_sn = new TextBox();
            button_reg = new Button();
            label_machine = new Label();
            label_sn = new Label();
            label_result = new Label();

            label_machine.Location = new Point(10, 23);
            label_machine.Font = new Font("黑体", 12);
            label_machine.Text = "机器码：";

            // Read-only, so the user can copy the code but not change it.
            text_machine.Size = new Size(260, 9);
            text_machine.Location = new Point(110, 20);
            text_machine.Font = new Font("宋体", 11);
            text_machine.ReadOnly = true;
            text_machine.Text = new Diskser().GetHardDiskID();

            label_sn.Location = new Point(10, 63);
            label_sn.Font = new Font("黑体", 12);
            label_sn.Text = "注册码：";

            text_sn.Size = new Size(260, 9);
            text_sn.Location = new Point(110, 60);
            text_sn.Font = new Font("宋体", 11);

            label_result.Location = new Point(10, 100);
            label_result.Size = new Size(360, 20);
            label_result.Text = "请将机器码发给软件供应商，换取注册码";

            button_reg.Size = new Size(80, 25);
            button_reg.Location = new Point(290, 130);
            button_reg.Text = "注册";
            button_reg.Click += new EventHandler(button_reg_Click);

            // Uses the main window's resources so both windows share its icon.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(draw_main));

            this.Size = new Size(400, 200);
            this.Text = "软件注册";
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;

            this.Controls.Add(label_machine);
            this.Controls.Add(text_machine);
            this.Controls.Add(label_sn);
            this.Controls.Add(text_sn);
            this.Controls.Add(label_result);
            this.Controls.Add(button_reg);
        }

        /// <summary>
        /// Saves the entered code, then checks it as printing does. The dialog closes only when the
        /// code matches this machine.
        /// </summary>
        private void button_reg_Click(object sender, EventArgs e)
        {
            File.WriteAllText(Diskser.sn_file, text_sn.Text.Trim(), Encoding.Default);
            Diskser ds = new Diskser();
            if (ds.GetHardDiskID() == ds.GetSnCode())
            {
                label_result.Text = "注册成功，可以打印";
                this.Close();
            }
            else
            {
                label_result.Text = "注册码无效，只可预览不可打印";
            }
        }
    }
}
