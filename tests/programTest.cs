using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// settings are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace shutdownBlocker.Tests
{
    /// <summary>
    /// Runs each test in a fresh working folder, where the ini, the log and the shortcut land,
    /// and puts the settings back afterwards.
    /// </summary>
    public abstract class programTest : IDisposable
    {
        protected const string iniFile = "shutdownBlocker_settings.ini";
        protected static readonly string NL = Environment.NewLine;
        private readonly string previousFolder = Environment.CurrentDirectory;
        private shutdownBlocker started;

        protected programTest()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
            resetSettings();
        }

        public void Dispose()
        {
            if (started != null)
            {
                started.settingsWindow.Dispose();
                started.Dispose();
            }
            Environment.CurrentDirectory = previousFolder;
            resetSettings();
        }

        private static void resetSettings()
        {
            settings.noTrayIcon = settings.allowFocusStealing = settings.startWithWindows = false;
            settings.disableShutdownExe = settings.debugMode = settings.createShortcut = false;
            settings.winPlacementBinString = "";
        }

        /// <summary>The program's main window, shown, with its settings window made.</summary>
        protected shutdownBlocker start()
        {
            started = new shutdownBlocker();
            started.Show();
            return started;
        }

        /// <summary>Shows the settings window as its "Settings..." button does.</summary>
        protected settingsForm openSettings(shutdownBlocker main)
        {
            part<Button>(main, "settingsBtn").PerformClick();
            Application.DoEvents();
            return main.settingsWindow;
        }

        /// <summary>A control or component that a form keeps in a private field.</summary>
        protected static T part<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>Raises a protected On... method, as a user's click does.</summary>
        protected static void raise(object target, Type declaringType, string method, EventArgs e)
        {
            declaringType.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, new object[] { e });
        }
    }
}
