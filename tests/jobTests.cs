/*
 * Drives the program as a user would and checks what lands on disk, in the registry and on the
 * clipboard. Private controls are reached with part, and protected handlers are called with raise.
 * Each test builds a main window with start, opens the settings window through its button, then
 * ticks a box and clicks OK through ok. Every test runs in its own working folder, so the ini and
 * the log start out absent.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace shutdownBlocker.Tests
{
    public class jobTests : programTest
    {
        /// <summary>
        /// The shortcut's Save writes plain "Key=value" lines, so the tests read this file as text.
        /// </summary>
        private static readonly string shortcutFile = Environment.GetFolderPath(Environment.SpecialFolder.StartMenu) + @"\Programs\shutdownBlocker.lnk";
        private static readonly string exePath = typeof(shutdownBlocker).Assembly.Location;

        /// <summary>
        /// Only OK applies a tick, so a box set without this click stays unsaved.
        /// </summary>
        private static void ok(settingsForm form, string box, bool ticked)
        {
            part<CheckBox>(form, box).Checked = ticked;
            part<Button>(form, "okBtn").PerformClick();
        }

        [Fact]
        public void startWritesTheDefaultsAndLoadsTheIni()
        {
            // There is no ini yet, so loading falls back to the defaults and writes them out with
            // a header and a comment line above each key.
            shutdownBlocker main = start();
            string ini = File.ReadAllText(iniFile);
            Assert.StartsWith("; shutdownBlocker v1.2.2", ini);
            Assert.Contains("; noTrayIcon; Type: Boolean; Default Value: 'False'; " + NL + "noTrayIcon=False" + NL, ini);
            Assert.True(part<NotifyIcon>(main, "trayIcon").Visible);
            // start replaces the field that the base class disposes, so this first window pair has
            // to be disposed here.
            main.settingsWindow.Dispose();
            main.Dispose();

            // An ini holding only one key is still accepted, and the tray icon's visibility
            // follows the flag.
            File.WriteAllText(iniFile, "noTrayIcon=True" + NL);
            main = start();
            Assert.True(settings.noTrayIcon);
            Assert.False(part<NotifyIcon>(main, "trayIcon").Visible);
        }

        [Fact]
        public void settingsDialogShowsAppliesAndHides()
        {
            shutdownBlocker main = start();
            // This is set after the window was built, so the tick at 398 shows that the form reads
            // the settings each time it is shown.
            settings.createShortcut = true;
            settingsForm form = openSettings(main);
            Assert.True(form.Visible);
            Assert.True(part<CheckBox>(form, "createShortcutCheck").Checked);
            Assert.True(part<LinkLabel>(form, "editShortcutLink").Visible);
            Assert.False(part<CheckBox>(form, "noTrayCheck").Checked);

            ok(form, "noTrayCheck", true);
            Assert.True(settings.noTrayIcon);
            Assert.False(form.Visible);
            Assert.Contains(NL + "noTrayIcon=True" + NL, File.ReadAllText(iniFile));

            openSettings(main);
            part<CheckBox>(form, "noTrayCheck").Checked = false;
            // Cancel only hides the form, so noTrayIcon keeps the True that was saved before.
            part<Button>(form, "cancleBtn").PerformClick();
            Assert.True(settings.noTrayIcon);
            Assert.False(form.Visible);

            openSettings(main);
            // Close hides the form and does not dispose it, which is why the same instance comes
            // back.
            form.Close();
            Assert.False(form.Visible);
            Assert.False(form.IsDisposed);
            Assert.Same(form, openSettings(main));
            Assert.True(form.Visible);

            part<CheckBox>(form, "createShortcutCheck").Checked = false;
            // The edit link follows the box at once, before OK is clicked.
            Assert.False(part<LinkLabel>(form, "editShortcutLink").Visible);
        }

        [Fact]
        public void startWithWindowsMakesAndRemovesTheTask()
        {
            // This is where the schtasks on the test machine keeps a task, as a file named after
            // it.
            string task = Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".schtasks", "shutdownblocker");
            settingsForm form = openSettings(start());
            ok(form, "startWithWinCheck", true);
            Assert.True(settings.startWithWindows);
            Assert.Contains(exePath + " -starthidden -block", File.ReadAllText(task));

            openSettings(form.parentForm);
            ok(form, "startWithWinCheck", false);
            Assert.False(File.Exists(task));
        }

        [Fact]
        public void startWithWindowsFallsBackToTheRunKey()
        {
            // A schtasks that always fails comes first on PATH, and the Run key is there as on
            // Windows.
            string bin = Path.GetFullPath("bin");
            Directory.CreateDirectory(bin);
            // This schtasks writes to standard error and exits with 1, so runCmd hands back a
            // non-empty error.
            File.WriteAllText(Path.Combine(bin, "schtasks"), "#!/bin/sh\necho 'ERROR: Access is denied.' >&2\nexit 1\n");
            Process.Start("chmod", "+x " + Path.Combine(bin, "schtasks")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // Process.Start without the shell searches PATH, so the fake found in bin runs in
            // place of the real one.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            // The key is read afresh each time, as another process would see it.
            string run = @"Software\Microsoft\Windows\CurrentVersion\Run";
            Registry.CurrentUser.CreateSubKey(run).Close();
            try
            {
                settingsForm form = openSettings(start());
                ok(form, "startWithWinCheck", true);
                // The Run value quotes the path, so paths with spaces survive, and keeps the same
                // two switches as the task.
                Assert.Equal("\"" + Application.ExecutablePath + "\" -starthidden -block", Registry.GetValue(@"HKEY_CURRENT_USER\" + run, "shutdownBlocker", null));

                // With no task to remove, unticking still removes the Run value.
                openSettings(form.parentForm);
                ok(form, "startWithWinCheck", false);
                Assert.Null(Registry.GetValue(@"HKEY_CURRENT_USER\" + run, "shutdownBlocker", null));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                // The false argument stops a throw when the test has already removed the value.
                Registry.CurrentUser.OpenSubKey(run, true).DeleteValue("shutdownBlocker", false);
            }
        }

        [Fact]
        public void startMenuShortcutIsMadeAndRemoved()
        {
            settingsForm form = openSettings(start());
            ok(form, "createShortcutCheck", true);
            Assert.Contains("TargetPath=" + exePath, File.ReadAllText(shortcutFile));

            openSettings(form.parentForm);
            ok(form, "createShortcutCheck", false);
            Assert.False(File.Exists(shortcutFile));

            LinkLabel edit = part<LinkLabel>(form, "editShortcutLink");
            // After the box is unticked, the link still recreates the shortcut.
            raise(edit, typeof(LinkLabel), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(edit.Links[0]));
            Assert.True(File.Exists(shortcutFile));
        }

        [Fact]
        public void aboutBoxShowsTheBuildAndLinks()
        {
            settingsForm form = openSettings(start());
            RichTextBox about = part<RichTextBox>(form, "about");
            Assert.StartsWith("shutdownBlocker v1.2.2", about.Text);
            DateTime built = DateTime.Parse(Regex.Match(about.Text, "Build TimeStamp: (.*)").Groups[1].Value);
            // The timestamp must parse and fall within a day of the executable's last write.
            Assert.InRange((built - File.GetLastWriteTime(exePath)).TotalHours, -24, 24);
            Assert.Contains("Program Folder: " + Path.GetDirectoryName(exePath), about.Text);

            // The form's own handler opens the link; Mono cannot, so the test listens instead.
            string url = "http://appsite.example/apps/shutdownBlocker";
            string clicked = null;
            // A delegate made from the same target and method equals the subscribed one, so this
            // removes the form's handler.
            about.LinkClicked -= (LinkClickedEventHandler)Delegate.CreateDelegate(typeof(LinkClickedEventHandler), form, "about_LinkClicked");
            about.LinkClicked += (sender, e) => clicked = e.LinkText;
            // The point sits three characters into the link and one pixel inside it. linkClick
            // turns that point back into an index between the link's start and its end.
            Point onUrl = about.GetPositionFromCharIndex(about.Text.IndexOf(url) + 3);
            raise(about, typeof(Control), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, onUrl.X + 1, onUrl.Y + 1, 0));
            Assert.Equal(url, clicked);

            // A right click reaches the box as WM_CONTEXTMENU, which opens its menu on it.
            about.Select(0, 15);
            Point screen = about.PointToScreen(Point.Empty);
            // The screen point is packed into lParam with y in the high 16 bits and x in the low
            // 16 bits: (100, 200) gives 200 << 16 | 100 = 13107300.
            object[] contextMenu = { Message.Create(about.Handle, 0x007B, about.Handle, (IntPtr)((screen.Y << 16) | screen.X)) };
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(about, contextMenu);
            // Item 0 of rtbContextMenu is Copy.
            about.ContextMenuStrip.Items[0].PerformClick();
            // The selection is the first 15 characters, which spell the program name.
            Assert.Equal("shutdownBlocker", Clipboard.GetText());
        }

        [Fact]
        public void logWritesStandardLinesAndDebugLinesInDebugMode()
        {
            settingsForm form = start().settingsWindow;
            // Starting with no ini logs the fallback as a Standard line.
            Assert.Contains(" Standard: Could not read settings file, falling back to defaults.", File.ReadAllText("shutdownBlocker.log"));
            form.checkForTask();
            // resetSettings left debugMode false, so log.add drops checkForTask's Debug line.
            Assert.DoesNotContain("Debug:", File.ReadAllText("shutdownBlocker.log"));
            settings.debugMode = true;
            form.checkForTask();
            Assert.Contains(" Debug: taskExists: False |ERROR: The system cannot find the file specified.", File.ReadAllText("shutdownBlocker.log"));
        }
    }
}
