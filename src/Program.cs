/*
 * Starts the app with visual styles and GDI-based default text rendering, then runs a draw_main
 * window until it closes.
 */
using System;
using System.Windows.Forms;

namespace DrawBar
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new draw_main());
        }
    }
}
