using System;
using System.Windows.Forms;

namespace shutdownBlocker
{
    public partial class shutdownBlocker : System.Windows.Forms.Form
    {
        /// <summary>
        /// The one settings window. It hides itself on close, so the same instance is shown each
        /// time.
        /// </summary>
        public settingsForm settingsWindow;

        public shutdownBlocker()
        {
            InitializeComponent();
            this.Icon = Cliver.IconRoutines.HostIcon;
            this.trayIcon.Icon = this.Icon;

            settingsWindow = new settingsForm(this);
            settingsWindow.loadSettings();
            this.trayIcon.Visible = !settings.noTrayIcon;
        }

        private void settingsBtn_Click(object sender, EventArgs e)
        {
            settingsWindow.Show();
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            // The settings window cancels every close, so it is disposed first; otherwise it
            // would stop Application.Exit.
            settingsWindow.Dispose();
            this.trayIcon.Visible = false;
            Application.Exit();
        }
    }
}
