using System;
using System.IO;
using System.Windows.Forms;

namespace shutdownBlocker
{
    public enum logPriority { Debug, Standard, Critical }

    public static class log
    {
        /// <summary>
        /// Appends a line to shutdownBlocker.log in the working folder, beside the settings file.
        /// Debug lines are written only in debug mode; Critical ones also pop up when focus
        /// stealing is allowed.
        /// </summary>
        public static void add(string message, logPriority priority)
        {
            if (priority == logPriority.Debug && !settings.debugMode)
            {
                return;
            }
            File.AppendAllText("shutdownBlocker.log", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + priority.ToString() + ": " + message + Environment.NewLine);
            if (priority == logPriority.Critical && settings.allowFocusStealing)
            {
                MessageBox.Show(message, "shutdownBlocker", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
