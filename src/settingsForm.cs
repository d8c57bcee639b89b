/*
 * Shows a settings window whose checkboxes mirror four of the static settings fields, and turns
 * those fields into system state: a logon scheduled task or a Run registry value for auto-start,
 * and a Start menu shortcut. loadSettings reads the ini file by a relative name in the current
 * working directory, rewrites it if reading fails, and then calls applySettings. OK copies the
 * checkboxes into settings, applies them and saves them. Closing is turned into hiding, so one
 * instance, with the about text built in its constructor, serves every showing.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;
using Microsoft.Win32;


namespace shutdownBlocker
{
    public partial class settingsForm : System.Windows.Forms.Form
    {

        public shutdownBlocker parentForm;
        public string aboutText;
        /// <summary>
        /// Path of the executing assembly's file. It is the target of the shortcut and the
        /// scheduled task, and its folder is shown as a link in the about box.
        /// </summary>
        public FileInfo exeFile;
        /// <summary>
        /// appName is the base of the ini file name, the Run registry value name and the shortcut
        /// file name. The scheduled task name is written separately in the schtasks commands.
        /// </summary>
        public string appName;
        public string versionInfo;

        public settingsForm(shutdownBlocker parentToSet)
        {
            parentForm = parentToSet;
            this.Icon = Cliver.IconRoutines.HostIcon;
            InitializeComponent();

            appName = "shutdownBlocker";
            versionInfo = appName + " v1.2.2";

            exeFile = new FileInfo(Assembly.GetExecutingAssembly().Location);

            // Replaces the designer's placeholder text. Plain runs are appended and links are
            // inserted at the end through RichTextBoxNative, so the about text comes out in the
            // order of these calls.
            about.Clear();
            about.AppendText(versionInfo + "   -   Build TimeStamp: " + RetrieveLinkerTimestamp().ToString()
                                + System.Environment.NewLine + "Program Folder: ");
            RichTextBoxNative.InsertLink(about, exeFile.DirectoryName);
            about.AppendText(System.Environment.NewLine + System.Environment.NewLine + "Website: ");
            RichTextBoxNative.InsertLink(about, "http://appsite.example/apps/shutdownBlocker");
            about.AppendText(System.Environment.NewLine + "Anyone is free to use and redistribute this program." + System.Environment.NewLine +
                                "See the readme.txt file for license details." + System.Environment.NewLine + System.Environment.NewLine +
                                "Acknowledgements:" + System.Environment.NewLine +
                                "Icon: Icons8, ( http://icons8.com )" + System.Environment.NewLine +
                                "Icon extraction routine by Jordan Reed, iconcode.example" + System.Environment.NewLine +
                                "Additional Icon code by Sam Carter, iconextra.example" + System.Environment.NewLine +
                                "Ctrl+C sending code by Lee Morgan, keysend.example" + System.Environment.NewLine);
            // Moves the caret back to the start instead of leaving it after the last appended
            // text.
            about.Select(0, 0);
            about.ContextMenuStrip = utility.rtbContextMenu();
        }


        /// <summary>
        /// applyFormSettings always returns true, so OK always applies, saves and hides.
        /// </summary>
        private void okBtn_Click(object sender, EventArgs e)
        {
            if (this.applyFormSettings())
            {
                this.saveSettings();
                this.Hide();
            }
        }

        private void cancleBtn_Click(object sender, EventArgs e)
        {
            // Cancel only hides the form and leaves settings untouched. Any checkbox edits stay on
            // the hidden form, because settings_Load runs only before the first showing.
            this.Hide();
        }

        /// <summary>
        /// Makes system state match settings.startWithWindows and settings.createShortcut. Each
        /// part has its own try, so a failure in the auto-start setup is logged and the shortcut
        /// step still runs.
        /// </summary>
        public void applySettings()
        {
            // start with windows checkbox
            try
            {
                if (settings.startWithWindows)
                {
                    // The first check keeps an existing task from being recreated. The check after
                    // createTask is how its failure is detected, because createTask only logs the
                    // schtasks output.
                    if (!checkForTask())
                    {
                        createTask();
                        if (!checkForTask()) // fallback for some reason if this failed
                        {
                            log.add("WARNING: Creating scheduled task failed; Falling back to 'Run' key for auto-start. This will not run elevated!", logPriority.Standard);
                            using (RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run",true))
                            {
                                // The Run value quotes the executable path and passes the same
                                // -starthidden -block arguments as the task.
                                rKey.SetValue(appName, "\"" + System.Windows.Forms.Application.ExecutablePath + "\" -starthidden -block", RegistryValueKind.String);
                            }
                        }
                    }
                } else {
                    if (checkForTask())
                    {
                        removeTask();   // remove task
                    }
                    // The Run value is deleted whether or not a task was found, as the Run key
                    // fallback makes none. A missing value does not throw because the second
                    // argument is false.
                    using (RegistryKey rKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run",true))
                    {
                        rKey.DeleteValue(appName,false);
                    }
                }
            }
            catch (Exception ex) {
                log.add("Could net set registry key to run on startup. " + ex.ToString(), logPriority.Standard);
            }

            try
            {
                if (settings.createShortcut)
                    createShortcut();
                else
                    removeShortcut();
            }
            catch (Exception ex)
            {
                log.add("Problem setting start menu shortcut: " + ex.ToString(), logPriority.Standard);
            }
        }

        /// <summary>
        /// Copies only the four checkboxes into settings. debugMode, disableShutdownExe and
        /// winPlacementBinString are not on this form and keep their current values.
        /// </summary>
        public bool applyFormSettings()
        {
            settings.noTrayIcon = this.noTrayCheck.Checked;
            settings.startWithWindows = this.startWithWinCheck.Checked;
            settings.allowFocusStealing = this.allowFocusStealingCheck.Checked;
            settings.createShortcut = this.createShortcutCheck.Checked;

            this.applySettings();
            return true;
        }

        /// <summary>
        /// Both a missing file and a read exception set failed, which writes the file from the
        /// current values. If load threw partway, the settings read before the error are kept.
        /// applySettings runs in every case, so auto-start and the shortcut match the settings.
        /// </summary>
        public void loadSettings()
        {
            bool failed = true;
            String settingsFilePath = this.appName + "_settings.ini";
            if (File.Exists(settingsFilePath))
            {
                failed = false;
                try
                {
                    settings.load(settingsFilePath);
                }
                catch (Exception)
                {
                    failed = true;
                }
            }
            if (failed)
            {
                log.add("Could not read settings file, falling back to defaults.", logPriority.Standard);
                this.saveSettings();
            }
            this.applySettings();
        }

        public void saveSettings()
        {
            string comments = "";
            String settingsFilePath = this.appName + "_settings.ini";
            // Each about line becomes a '; ' comment line, so a new ini file starts with a copy of
            // the about box; save uses this header only when the file does not exist yet.
            string[] aboutLines = this.about.Text.Split('\n');
            foreach (string s in aboutLines)
            {
                comments += "; " + s.Trim() + System.Environment.NewLine;
            }
            comments += System.Environment.NewLine + "; Note: this file is re-written often by the main executable; make manual edits when the program is closed."
                        + System.Environment.NewLine + "; Saved Settings Follow: " + System.Environment.NewLine;
            try
            {
                settings.save(settingsFilePath, comments);
            }
            catch (Exception)
            {
                log.add("WARNING: Could not write to settings file.", logPriority.Standard);
            }
        }

        /// <summary>
        /// Fills the checkboxes from settings. As a Load handler it runs only before the first
        /// showing, so settings must already be loaded by then for the boxes to show the file's
        /// values.
        /// </summary>
        private void settings_Load(object sender, EventArgs e)
        {
            this.noTrayCheck.Checked = settings.noTrayIcon;
            this.startWithWinCheck.Checked = settings.startWithWindows;
            this.allowFocusStealingCheck.Checked = settings.allowFocusStealing;
            this.createShortcutCheck.Checked = settings.createShortcut;
            // The hotkey link is shown only when the shortcut checkbox is ticked;
            // createShortcutCheck_CheckedChanged keeps it in step afterwards.
            this.editShortcutLink.Visible = settings.createShortcut;
        }

        // get compile time stamp from the PE header
        private DateTime RetrieveLinkerTimestamp()
        {
            // Called from this form's constructor, so the calling assembly is the one containing
            // this form.
            string filePath = System.Reflection.Assembly.GetCallingAssembly().Location;
            // In a PE file, the int at byte 60 is the offset of the PE signature, and the link
            // timestamp sits 8 bytes past it as seconds since the Unix epoch.
            const int PeHeaderOffset = 60;
            const int LinkerTimestampOffset = 8;
            // Only the first 2048 bytes are read, so the header offset plus 12 must fall inside
            // them for both ToInt32 reads.
            byte[] b = new byte[2048];
            System.IO.Stream s = null;
            try
            {
                s = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                s.Read(b, 0, 2048);
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            // If the int at byte 60 is 128, the timestamp is read from bytes 136 to 139.
            int i = System.BitConverter.ToInt32(b, PeHeaderOffset);
            int SecondsSince1970 = System.BitConverter.ToInt32(b, i + LinkerTimestampOffset);
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0);
            dt = dt.AddSeconds(SecondsSince1970);
            // The whole UTC offset is added, minutes included, to give local time.
            dt = dt.Add(TimeZone.CurrentTimeZone.GetUtcOffset(dt));
            return dt;
        }


        /// <summary>
        /// Process.Start on a folder path opens the folder in the shell; any failure is dropped.
        /// </summary>
        private void exeLocationLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(this.exeFile.DirectoryName);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Asks for confirmation first. It then saves the shortcut even if one already exists,
        /// unlike createShortcut, and opens its Properties dialog through the 'properties' verb so
        /// the user can set arguments and a hotkey.
        /// </summary>
        private void shortcutBtn_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("A shortcut to this application will be created in your start menu. \nThe shortcut properties will be opened; and you can configure any \nprogram arguments and a shortcut key (hotkey) there.\n\nClick OK to continue...", "Create Shortcut",
                MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }

            try
            {
                // createShortcut, removeShortcut and editShortcut build this same Start menu path,
                // so all of them must change together.
                string shortcutPath = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + @"\Programs\" + this.appName + ".lnk";
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);
                shortcut.Description = "Shortcut for " + this.appName;
                shortcut.WorkingDirectory = System.IO.Path.GetDirectoryName(this.exeFile.FullName);
                shortcut.TargetPath = this.exeFile.FullName;
                shortcut.Save();
                Process.Start(new ProcessStartInfo(shortcutPath) { Verb = "properties" });
            }
            catch (Exception ex)
            {
                log.add("Error: Problem creating shortcut: " + ex.ToString(), logPriority.Critical);
            }
        }

        /// <summary>
        /// Passes the clicked link text, the program folder or the web address, to the shell to
        /// open.
        /// </summary>
        private void about_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(e.LinkText);
        }

        /// <summary>
        /// Cancelling the close keeps this instance alive and hidden, so the about text and the
        /// checkbox state survive until the next showing.
        /// </summary>
        private void settingsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            e.Cancel = true;
        }

        /// <summary>
        /// Skips an existing file, so a shortcut the user has edited, for example with a hotkey, is
        /// not replaced each time applySettings runs.
        /// </summary>
        public void createShortcut()
        {
            try
            {
                string shortcutPath = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + @"\Programs\" + this.appName + ".lnk";
                if (!File.Exists(shortcutPath))
                { // don't create twice...
                    log.add("Adding start menu shortcut.", logPriority.Standard);
                    IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShell();
                    IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);
                    shortcut.Description = "Shortcut for " + this.appName;
                    shortcut.WorkingDirectory = System.IO.Path.GetDirectoryName(this.exeFile.FullName);
                    shortcut.TargetPath = this.exeFile.FullName;
                    shortcut.Save();
                }
            }
            catch (Exception ex)
            {
                log.add("Error: Problem creating shortcut: " + ex.ToString(), logPriority.Critical);
            }
        }

        /// <summary>
        /// Runs from applySettings whenever createShortcut is false, so the existence check keeps
        /// the log quiet when there is nothing to remove.
        /// </summary>
        public void removeShortcut()
        {
            try
            {
                string shortcutPath = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + @"\Programs\" + this.appName + ".lnk";
                if (File.Exists(shortcutPath))
                { // only delete if exists...
                    log.add("Removing start menu shortcut.", logPriority.Standard);
                    File.Delete(shortcutPath);
                }
            }
            catch (Exception ex)
            {
                log.add("Error: Problem removing shortcut: " + ex.ToString(), logPriority.Critical);
            }
        }

        /// <summary>
        /// Makes sure the shortcut exists before opening its Properties dialog; errors from
        /// creation are logged inside createShortcut.
        /// </summary>
        public void editShortcut()
        {
            // create shortcut if it doesn't exist
            try
            {
                string shortcutPath = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + @"\Programs\" + this.appName + ".lnk";
                if (!File.Exists(shortcutPath))    {
                    createShortcut();
                }
                Process.Start(new ProcessStartInfo(shortcutPath) { Verb = "properties" });
            }
            catch (Exception ex)
            {
                log.add("Error: Problem editing shortcut: " + ex.ToString(), logPriority.Critical);
            }
        }

        private void createShortcutCheck_CheckedChanged(object sender, EventArgs e)
        {
            this.editShortcutLink.Visible = this.createShortcutCheck.Checked;
        }

        private void editShortcutLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.editShortcut();
        }

        /// <summary>
        /// Treats empty output from utility.runCmd as meaning the task exists and any output as
        /// meaning it is absent. The Debug line logs the raw output between bars so this rule can
        /// be checked.
        /// </summary>
        public bool checkForTask()
        {
            bool taskExists = false;
            string myTasks = utility.runCmd("schtasks", @"/Query /TN shutDownBlocker");
            if (myTasks.Length < 1)
            {
                taskExists = true;
            }
            log.add("taskExists: " + taskExists.ToString() + " |" + myTasks + "|", logPriority.Debug);
            return taskExists;
        }

        public void removeTask()
        {
            // /F deletes without a confirmation prompt, and the schtasks output is appended to the
            // log line.
            log.add("Removing scheduled task. " + utility.runCmd("schtasks", @"/Delete /TN ""shutDownBlocker"" /F"), logPriority.Standard);          
        }

        public void createTask()
        {
            // Runs at each logon at the highest run level, 30 seconds after logon (/DELAY uses
            // mmmm:ss), and only while the user is logged on interactively (/IT). /TR quotes the
            // path and its arguments together as one command.
            log.add("Creating Scheduled Task. " + utility.runCmd("schtasks", @" /Create /TN shutDownBlocker /SC ONLOGON /RL HIGHEST /DELAY 0000:30 /IT /TR """ + exeFile.ToString() + @" -starthidden -block"""), logPriority.Standard);
        }

    }
}
