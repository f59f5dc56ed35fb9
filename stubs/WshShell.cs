// A stand-in for Windows Script Host's shell object, which is not on this machine: its shortcut
// is saved as a plain text file holding the target, the working folder and the description.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new Shortcut { PathLink = pathLink };
        }

        private class Shortcut : IWshShortcut
        {
            public string PathLink { get; set; }
            public string Description { get; set; }
            public string TargetPath { get; set; }
            public string WorkingDirectory { get; set; }

            public void Save()
            {
                File.WriteAllLines(PathLink, new[] { TargetPath, WorkingDirectory, Description });
            }
        }
    }
}
