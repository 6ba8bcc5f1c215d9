/*
 * Parses text of exactly three dot-separated integers and orders versions by major, then minor,
 * then patch, each compared as a number.
 */
using System;
using System.Globalization;

namespace LanviTia.Gen7.Diving.Common.SemVer
{
    /// <summary>
    /// A "major.minor.patch" version, as the program reports itself.
    /// </summary>
    public sealed class SemanticVersion : IComparable<SemanticVersion>
    {
        public SemanticVersion(string version)
        {
            // A null version throws NullReferenceException here. "1.2" gives two parts and the
            // ArgumentException, while "1.2.3-beta" passes this check and fails in int.Parse with
            // a FormatException.
            var parts = version.Split('.');
            if (parts.Length != 3)
            {
                throw new ArgumentException($"'{version}' is not major.minor.patch", nameof(version));
            }
            Major = int.Parse(parts[0], CultureInfo.InvariantCulture);
            Minor = int.Parse(parts[1], CultureInfo.InvariantCulture);
            Patch = int.Parse(parts[2], CultureInfo.InvariantCulture);
        }

        public int Major { get; }
        public int Minor { get; }
        public int Patch { get; }

        public int CompareTo(SemanticVersion other)
        {
            if (other == null) return 1;
            var result = Major.CompareTo(other.Major);
            if (result == 0) result = Minor.CompareTo(other.Minor);
            // Example: 1.10.0 against 1.9.5 is equal at major and positive at minor, since 10 > 9
            // as numbers, so patch is never compared.
            return result == 0 ? Patch.CompareTo(other.Patch) : result;
        }

        public override string ToString() => $"{Major}.{Minor}.{Patch}";
    }
}
