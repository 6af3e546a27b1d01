/*
 * Checks the registration dialog and the licence reader. A code that is not the vendor's
 * encryption of this machine's code must leave the dialog open and printing locked, and a saved
 * code that fails to decode or decrypt must read back as null.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace DrawBar.Tests
{
    public class LicenceTests : WorkDirTest
    {
        [Fact]
        public void Registering_the_machine_code_or_nothing_leaves_printing_locked()
        {
            using (draw_main main = new draw_main())
            {
                WhileOpen<reg>(
                    () => ((ToolStripButton)Get(main, "tsb_reg")).PerformClick(),
                    dialog =>
                    {
                        string machine = new Diskser().GetHardDiskID();
                        // The machine code begins with 8 upper-case hex digits, the form of a
                        // volume serial number.
                        Assert.Matches("^[0-9A-F]{8}", machine);
                        Assert.Equal(machine, dialog.text_machine.Text);
                        // Both the plain machine code and an empty entry are saved exactly as
                        // typed. Neither decrypts to the machine code, so each must be reported
                        // invalid.
                        foreach (string code in new[] { machine, "" })
                        {
                            dialog.text_sn.Text = code;
                            dialog.button_reg.PerformClick();
                            Assert.Equal(code, File.ReadAllText(Diskser.sn_file));
                            Assert.Contains("无效", dialog.label_result.Text);
                            Assert.True(dialog.Visible);
                            using (print_frame settings = new print_frame(new Bitmap(10, 10), 1))
                            {
                                Assert.False(settings.button_print.Enabled);
                            }
                        }
                    });
            }
        }

        [Fact]
        public void A_saved_code_that_does_not_decrypt_gives_no_match()
        {
            Assert.Null(new Diskser().GetSnCode());
            // Convert.FromBase64String skips spaces, so "not a code" decodes to 6 bytes. That case
            // and the 5-byte one are not whole 8-byte DES blocks, while 16 bytes reach the
            // decryption itself.
            foreach (string code in new[] { "not a code", Convert.ToBase64String(new byte[5]), Convert.ToBase64String(new byte[16]) })
            {
                File.WriteAllText(Diskser.sn_file, code);
                Assert.Null(new Diskser().GetSnCode());
            }
        }
    }
}
