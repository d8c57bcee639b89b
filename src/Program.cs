using System;
using System.Linq;
using System.Windows.Forms;

namespace shutdownBlocker
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            shutdownBlocker mainForm = new shutdownBlocker();
            // The logon entries start the program with -starthidden -block: the window stays
            // hidden and the tray icon is the way in. -block is accepted and changes nothing.
            if (args.Contains("-starthidden"))
            {
                Application.Run();
            }
            else
            {
                Application.Run(mainForm);
            }
        }
    }
}
