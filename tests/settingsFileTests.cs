/*
 * Calls settings.load and settings.save directly on hand-written files and checks which lines are
 * read as keys and which are kept word for word.
 */
using System;
using System.IO;
using Xunit;

namespace shutdownBlocker.Tests
{
    public class settingsFileTests : programTest
    {
        [Fact]
        public void loadReadsKeysAndValuesByTheIniRules()
        {
            // "yes" does not parse as a Boolean, so this earlier value has to survive the load.
            settings.disableShutdownExe = true;
            File.WriteAllText("load.ini", string.Join(NL,
                "NOTRAYICON = true",
                "winPlacementBinString: a=b:c",
                "# debugMode=true",
                "; debugMode=true",
                "[debugMode=true]",
                "debugMode true",
                "unknownKey=1",
                "createShortcut=true",
                "createShortcut=false",
                "startWithWindows=true0",
                "disableShutdownExe=yes"));
            settings.load("load.ini");
            // Keys match regardless of case, and spaces around the value are trimmed.
            Assert.True(settings.noTrayIcon);
            // The line splits at its first ':' or '=', so the rest stays in the value.
            Assert.Equal("a=b:c", settings.winPlacementBinString);
            // Lines starting with #, ; or [ and lines with no separator are skipped.
            Assert.False(settings.debugMode);
            // When a key repeats, its last line wins.
            Assert.False(settings.createShortcut);
            Assert.False(settings.startWithWindows);
            Assert.True(settings.disableShutdownExe);
        }

        [Fact]
        public void saveKeepsTheFileAndRewritesOnlyChangedValues()
        {
            File.WriteAllText("save.ini", "; comment" + NL + NL + "other = x" + NL + "NoTrayIcon =  False" + NL + "debugMode=False" + NL);
            settings.debugMode = true;
            settings.save("save.ini", "; header" + NL);
            // Existing lines keep their text and spacing, and only the changed value is rewritten.
            // Missing keys are appended in order. The header goes only into a new file.
            Assert.Equal("; comment" + NL + NL + "other = x" + NL + "NoTrayIcon =  False" + NL + "debugMode=True" + NL
                + "allowFocusStealing=False" + NL + "startWithWindows=False" + NL + "disableShutdownExe=False" + NL
                + "createShortcut=False" + NL + "winPlacementBinString=" + NL, File.ReadAllText("save.ini"));
        }
    }
}
