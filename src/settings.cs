/*
 * Keeps the program's options as public static fields and uses reflection to read, write, describe
 * and persist them by name, so any new public static field becomes a setting with no other change.
 * The static constructor builds settingMeta from each field's name, type and initial value. load
 * parses key=value or key:value lines from an ini-style file and sends each pair to the string
 * overload of setSetting, which converts the text to the field's type. save either rewrites an
 * existing file in place, updating changed values and appending missing keys, or writes a new file
 * that starts with the caller's text and the settingMeta descriptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace shutdownBlocker
{
    /// <summary>
    /// Every public static field here counts as a setting for the reflection loops in this class;
    /// settingMeta is the one field each loop skips by name.
    /// </summary>
    public static class settings
    {

        public static bool noTrayIcon = false;
        public static bool allowFocusStealing = false;
        public static bool startWithWindows = false;
        public static bool disableShutdownExe = false;
        public static bool debugMode = false;
        public static bool createShortcut = false;

        public static string winPlacementBinString = "";

        /// <summary>
        /// Maps each setting's exact field name to a description line that starts with '; '. save
        /// enumerates it to write a new file, and uses its keys to find settings missing from an
        /// existing one.
        /// </summary>
        public static Dictionary<string, string> settingMeta = new Dictionary<string, string>();
        /// <summary>
        /// Runs once before the class is first used and after the field initializers, so GetValue
        /// here reads each field's initial value, which becomes the 'Default Value'. For noTrayIcon
        /// the entry is "; noTrayIcon; Type: Boolean; Default Value: 'False'; ".
        /// </summary>
        static settings()
        {
            List<FieldInfo> settingsFields = typeof(settings).GetFields().ToList();
            foreach (FieldInfo f in settingsFields)
            {
                // settingMeta is itself a public static field, so it is skipped to keep the
                // dictionary from describing itself.
                if (f.Name == "settingMeta") continue;
                string meta = "; " + f.Name + "; Type: " + f.FieldType.ToString().Replace("System.", "")
                    + "; Default Value: '" + f.GetValue(typeof(settings)).ToString() + "'; ";
                settings.settingMeta.Add(f.Name, meta);
            }
            // These appends need keys that the loop has already added; indexing a missing name
            // would throw inside the static constructor and make the type unusable.
            settingMeta["startWithWindows"] += "Note: when true, creates an entry in the HKCU Run registry key.";
            settingMeta["debugMode"] += "Note: turns on additional logging.";
            settingMeta["disableShutdownExe"] += "Note: turns on invasive blocking; requires run as admin.";
        }

        /// <summary>
        /// Matches the name case-insensitively and stores value without converting it;
        /// FieldInfo.SetValue throws if the value's type does not fit the field. Returns false when
        /// no setting has that name. A string argument binds to the overload below instead, because
        /// that overload is the more specific match.
        /// </summary>
        public static bool setSetting(string settingName, object value)
        {
            settingName = settingName.ToLower();
            List<FieldInfo> settingsFields = typeof(settings).GetFields().ToList();
            foreach (FieldInfo f in settingsFields)
            {
                if (f.Name == "settingMeta") continue;
                if (f.Name.ToLower() == settingName)
                {
                    f.SetValue(typeof(settings), value);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts text to the matched field's type. Strings are stored as given, Boolean, Int64
        /// and Double are parsed, and any other field type is left alone. It returns true once the
        /// name matches, even if parsing failed, so true means 'known setting' and not 'value
        /// changed'.
        /// </summary>
        public static bool setSetting(string settingName, string value)
        {
            settingName = settingName.ToLower();
            List<FieldInfo> settingsFields = typeof(settings).GetFields().ToList();
            foreach (FieldInfo f in settingsFields)
            {
                if (f.Name == "settingMeta") continue;
                if (f.Name.ToLower() == settingName)
                {
                    switch (f.FieldType.ToString())
                    {
                        case "System.String":
                            f.SetValue(typeof(settings), value);
                            break;
                        case "System.Boolean":
                            // Starts from the current value, so text that contains neither a word
                            // nor a digit it recognises leaves the flag unchanged.
                            bool valBool = (bool)f.GetValue(typeof(settings));
                            // These are substring tests and the false test runs second, so it
                            // wins. 'True' or '1' gives true, 'no' keeps the old value, and '10'
                            // contains both '1' and '0', so it ends up false.
                            if (value.ToLower().Contains("true") || value.Contains("1"))
                            {
                                valBool = true;
                            }
                            if (value.ToLower().Contains("false") || value.Contains("0"))
                            {
                                valBool = false;
                            }
                            f.SetValue(typeof(settings), valBool);
                            break;
                        case "System.Int64":
                            long valueLong;
                            // Text that does not parse leaves the field as it was; Double and
                            // Int64 parsing follow the current culture.
                            if (Int64.TryParse(value, out valueLong))
                            {
                                f.SetValue(typeof(settings), valueLong);
                            }
                            break;
                        case "System.Double":
                            double valueDouble;
                            if (Double.TryParse(value, out valueDouble))
                            {
                                f.SetValue(typeof(settings), valueDouble);
                            }
                            break;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the value's ToString form, so booleans come back as 'True' or 'False'. An
        /// unknown name gives null, and save relies on that null to recognise ini keys that are not
        /// settings.
        /// </summary>
        public static string getSetting(string settingName)
        {
            settingName = settingName.ToLower();
            List<FieldInfo> settingsFields = typeof(settings).GetFields().ToList();
            foreach (FieldInfo f in settingsFields)
            {
                if (f.Name == "settingMeta") continue;
                if (f.Name.ToLower() == settingName)
                {
                    return f.GetValue(typeof(settings)).ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// When the file exists, every line is kept in its order: only known settings whose text
        /// differs are rewritten, and settings missing from the file are appended. prependText is
        /// used only when the file is new. Both paths replace the whole file with WriteAllText.
        /// </summary>
        public static void save(string fileName, string prependText = "")
        {
            string fileString = "";

            if (File.Exists(fileName))
            {
                // make sure all the settings in the class exist in the current ini; add them if needed
                char[] delimiters = "=:".ToCharArray();
                // Maps each lower-cased name to the real field name. A key that is found gets its
                // value blanked, so the loop after the file scan knows which settings still need a
                // line.
                Dictionary<string, string> settingsFound = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> kvp in settingMeta)
                {
                    settingsFound.Add(kvp.Key.ToLower(), kvp.Key);  // order of magnitude is not important here; these are small dictionaries that are only used here
                }
                string[] linesAry = File.ReadAllLines(fileName);
                string newLine;
                foreach (string line in linesAry)
                {
                    // Lines with no separator are copied through unchanged, and so are comment and
                    // section lines below.
                    if (!(line.Contains(":") || line.Contains("=")))
                    {
                        fileString = fileString + line + Environment.NewLine;
                        continue;
                    }
                    if (line.TrimStart().StartsWith("#") || line.TrimStart().StartsWith(";") || line.TrimStart().StartsWith("["))
                    {
                        fileString = fileString + line + Environment.NewLine;
                        continue;
                    }

                    // The limit of 2 splits only at the first '=' or ':', so 'a=b:c' gives key 'a'
                    // and value 'b:c'. The check above guarantees that both parts exist.
                    string[] parts = line.Split(delimiters, 2);

                    parts[0] = parts[0].Trim();
                    parts[1] = parts[1].Trim();

                    if (settingsFound.ContainsKey(parts[0].ToLower()))
                    {
                        settingsFound[parts[0].ToLower()] = "";
                    }

                    // write out the actual setting... maybe
                    string member = settings.getSetting(parts[0]);
                    // A line is rewritten only when its key names a setting and the stored text
                    // differs. 'debugMode = false' with debugMode false compares 'False' with
                    // 'false', so it becomes 'debugMode=False' and keeps the file's spelling of
                    // the key. Lines with unknown keys stay as they were.
                    if (member != null && member != parts[1])
                    {
                        newLine = parts[0] + "=" + member;
                        fileString = fileString + newLine + Environment.NewLine;
                    }
                    else
                    {
                        fileString = fileString + line + Environment.NewLine;
                    }
                }

                // start the check for unfound settings
                foreach (KeyValuePair<string, string> kvp in settingsFound)
                {
                    if (kvp.Value == "") continue;
                    // GetField needs the exact field name, which is why the dictionary value holds
                    // the original casing. An appended line gets no description comment.
                    newLine = kvp.Value + "=" + typeof(settings).GetField(kvp.Value).GetValue(typeof(settings)).ToString();
                    fileString = fileString + newLine + Environment.NewLine;
                }

                File.WriteAllText(fileName, fileString);
                return;
            } 

            // construct the string to write
            foreach(KeyValuePair<string,string> kvp in settings.settingMeta) {
                // In a new file each setting gets its description line, then 'name=value', then a
                // blank line.
                fileString = fileString + kvp.Value + Environment.NewLine;
                fileString = fileString + kvp.Key + "=" + typeof(settings).GetField(kvp.Key).GetValue(typeof(settings)).ToString() + Environment.NewLine + Environment.NewLine;
            }

            // A newline follows prependText even when it is empty, so a new file with no prepend
            // starts with a blank line.
            File.WriteAllText(fileName, prependText + Environment.NewLine + fileString);
        }


        /// <summary>
        /// A missing file is silently skipped. Lines are filtered and split the same way as in
        /// save. Unknown keys and unparsable values are ignored, and a later line for the same key
        /// overrides an earlier one. A read failure throws to the caller.
        /// </summary>
        public static void load(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return;
            }
            string[] settingsAry = File.ReadAllLines(fileName);
            char[] delimiters = "=:".ToCharArray();
            foreach (string line in settingsAry)
            {
                if (!(line.Contains(":") || line.Contains("=")))
                {
                    continue;
                }
                if (line.TrimStart().StartsWith("#") || line.TrimStart().StartsWith(";") || line.TrimStart().StartsWith("["))
                {
                    // comment
                    continue;
                }
                string[] parts = line.Split(delimiters, 2);

                parts[0] = parts[0].Trim();
                parts[1] = parts[1].Trim();
                settings.setSetting(parts[0], parts[1]);
            }
        }

    }
}
