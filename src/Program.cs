using System;
using System.Windows.Forms;

namespace SetExternalInOutlook
{
    static class Program
    {
        /// <summary>
        /// The application's name, used for the window title and the warning captions.
        /// </summary>
        public static string sAppName = "SetExternalInOutlook";

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
