using System;
using System.Windows.Forms;

namespace AppAutoUpdater
{
    static class Program
    {
        /// <summary>
        /// The arguments are handed to Form1: source folder, destination folder, program to
        /// relaunch, process to end.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(args));
        }
    }
}
