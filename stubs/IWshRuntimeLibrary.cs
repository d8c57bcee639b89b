// Stand-in for the Windows Script Host COM library (IWshRuntimeLibrary), which these machines
// lack. A shortcut is saved as a text file at its path, one line each for its description,
// working directory and target.
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string Description { get; set; }
        string WorkingDirectory { get; set; }
        string TargetPath { get; set; }
        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new shortcutFile(pathLink);
        }
    }

    class shortcutFile : IWshShortcut
    {
        private string path;

        public shortcutFile(string pathLink)
        {
            path = pathLink;
        }

        public string Description { get; set; }
        public string WorkingDirectory { get; set; }
        public string TargetPath { get; set; }

        public void Save()
        {
            File.WriteAllLines(path, new string[] { "Description=" + Description, "WorkingDirectory=" + WorkingDirectory, "TargetPath=" + TargetPath });
        }
    }
}
