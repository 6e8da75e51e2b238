using System;
using System.Windows.Forms;

namespace RenraTro
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application. frmMain reads the file to open from
        /// Environment.GetCommandLineArgs() itself.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }
    }
}
