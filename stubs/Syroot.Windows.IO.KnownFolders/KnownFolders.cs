// Stand-in for Syroot.Windows.IO.KnownFolders (not served): the Downloads folder, taken as "Downloads" in
// the user's profile folder (where Windows keeps it unless the user moved it).
using System;
using System.IO;

namespace Syroot.Windows.IO
{
    public static class KnownFolders
    {
        public static KnownFolder Downloads { get; } = new KnownFolder(
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads"));
    }

    public class KnownFolder
    {
        public KnownFolder(string path)
        {
            Path = path;
        }

        /// <summary>The folder's path.</summary>
        public string Path { get; }
    }
}
