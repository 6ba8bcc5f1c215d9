using System.IO;
using System.Linq;

namespace LanviTia.Gen7.Diving.Common.Helpers
{
    public static class FileNameExtensions
    {
        /// <summary>The text with every character a file name may not hold replaced by '_': "Finals 3m/1m" gives "Finals 3m_1m".</summary>
        public static string MakeValidFileName(this string name)
        {
            var invalid = Path.GetInvalidFileNameChars().Concat(new[] { '/', '\\', ':', '*', '?', '"', '<', '>', '|' }).ToHashSet();
            return new string((name ?? string.Empty).Select(c => invalid.Contains(c) ? '_' : c).ToArray());
        }
    }
}
