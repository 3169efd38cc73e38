using System;
using System.Windows.Forms;

namespace Japanese.ALPR.Server
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be enabled before any control is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The form hosts the ActiveX control, which is why Main needs the single-threaded
            // apartment.
            Application.Run(new MainForm());
        }
    }
}
