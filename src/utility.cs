using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace shutdownBlocker
{
    public static class utility
    {
        /// <summary>
        /// Runs the program directly, with no shell and no window, waits for it, and returns what
        /// it wrote to standard error: "" when it succeeded quietly.
        /// </summary>
        public static string runCmd(string command, string arguments)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(command, arguments);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            using (Process p = Process.Start(startInfo))
            {
                // Standard output is drained in the background so a full pipe cannot stall it.
                p.BeginOutputReadLine();
                string errors = p.StandardError.ReadToEnd();
                p.WaitForExit();
                return errors;
            }
        }

        /// <summary>
        /// Copy and Select All for the rich text box the menu was opened on.
        /// </summary>
        public static ContextMenuStrip rtbContextMenu()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add("Copy", null, (sender, e) => ((RichTextBox)menu.SourceControl).Copy());
            menu.Items.Add("Select All", null, (sender, e) => ((RichTextBox)menu.SourceControl).SelectAll());
            return menu;
        }
    }
}
