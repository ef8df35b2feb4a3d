using ZaltaTra;
using Ionic.Zip;
using System;
using System.Windows.Forms;
using static ZaltaTra.UploadThread;

namespace ZaltaTra
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be enabled before any window is created, so this stays ahead of
            // the form.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

    }

}
