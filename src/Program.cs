/*
 * Starts the program by reading the preferences and then running the main form until it closes.
 */
using System;
using System.Windows.Forms;

namespace ixlera
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Project.Settings_Load();
            Application.Run(new frmIXLERA());
        }
    }
}
