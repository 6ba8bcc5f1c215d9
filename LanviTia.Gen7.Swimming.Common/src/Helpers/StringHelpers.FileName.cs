using System.IO;
using System.Linq;

namespace LanviTia.Gen7.Swimming.Common.Helpers
{
    public static partial class StringHelpers
    {
        /// <summary>
        /// The name with every character that a file name may not hold (on this system) replaced
        /// by '_', e.g. "Event 1: 50/50.xlsx" gives "Event 1_ 50_50.xlsx". Null stays null.
        /// </summary>
        public static string MakeValidFileName(string name)
        {
            if (name == null)
            {
                return null;
            }

            var invalidCharacters = Path.GetInvalidFileNameChars().Concat(new[] { ':', '/', '\\', '*', '?', '"', '<', '>', '|' }).ToArray();
            return string.Concat(name.Select(c => invalidCharacters.Contains(c) ? '_' : c));
        }
    }
}
