/*
 * Parses, orders, compares and formats versions of the form major.minor.patch, with an optional
 * -prerelease suffix and an optional +build suffix. The string constructor matches the whole text
 * against one regex and fills five properties. Json.NET uses the integer constructor and then sets
 * the two suffixes through their private setters. CompareTo ranks major, then minor, then patch,
 * then prerelease, then build, and the relational operators read only the sign of its result.
 * Equality is exact and case-sensitive on all five parts, while ordering compares suffix
 * identifiers ignoring case, so the two can disagree. The implicit conversions to and from
 * System.Version keep only the three numbers.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace LanviTia.Gen7.Swimming.Common.SemVer
{
    /// <summary>
    /// http://www.semver.org/
    /// </summary>
    public sealed class SemanticVersion : IComparable, IComparable<SemanticVersion>, IEquatable<SemanticVersion>
    {
        /// <summary>
        /// The major, minor and patch groups are runs of digits. The prerelease group after '-' and
        /// the build group after '+' may hold letters, digits, hyphens and dots, and each is
        /// optional. Example: "2.0.1-rc.1+exp.3" gives 2, 0, 1, "rc.1" and "exp.3", while "2.0"
        /// does not match.
        /// </summary>
        static readonly Regex SemanticVersionRegex = new Regex(@"^(?<major>\d+)\.(?<minor>\d+)\.(?<patch>\d+)(-(?<prerelease>[A-Za-z0-9\-\.]+))?(\+(?<build>[A-Za-z0-9\-\.]+))?$", RegexOptions.Singleline);
        /// <summary>
        /// For each dot-separated identifier, this decides whether both sides compare as numbers; a
        /// sign or a space makes an identifier non-numeric.
        /// </summary>
        static readonly Regex AllDigitsRegex = new Regex("^[0-9]+$", RegexOptions.Singleline);

        public SemanticVersion(string version)
        {
            // Null input makes Regex.Match throw ArgumentNullException before the success check is
            // reached.
            var match = SemanticVersionRegex.Match(version);
            if (false == match.Success)
            {
                throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, "Invalid Semantic Version", version), "version");
            }

            // The \d+ pattern has no length limit, so a component beyond int.MaxValue passes the
            // regex and then makes int.Parse throw OverflowException.
            MajorVersion = int.Parse(match.Groups["major"].Value, CultureInfo.InvariantCulture);
            MinorVersion = int.Parse(match.Groups["minor"].Value, CultureInfo.InvariantCulture);
            PatchVersion = int.Parse(match.Groups["patch"].Value, CultureInfo.InvariantCulture);
            // An absent suffix is stored as null, never as an empty string, because each suffix
            // group needs at least one character to match.
            PrereleaseVersion = match.Groups["prerelease"].Success ? match.Groups["prerelease"].Value : null;
            BuildVersion = match.Groups["build"].Success ? match.Groups["build"].Value : null;
        }

        /// <summary>
        /// Json.NET builds instances through this constructor. Prerelease and build are not set by
        /// it; Json.NET fills them in afterwards through their properties.
        /// </summary>
        [JsonConstructor]
        public SemanticVersion(int majorVersion, int minorVersion, int patchVersion)
        {
            MajorVersion = majorVersion;
            MinorVersion = minorVersion;
            PatchVersion = patchVersion;
        }

        /// <summary>
        /// The [JsonProperty] attribute lets Json.NET write this private setter, which is how a
        /// deserialized instance gets its build suffix, since the constructor it calls has no such
        /// parameter.
        /// </summary>
        [JsonProperty]
        public string BuildVersion { get; private set; }

        public int MajorVersion { get; private set; }

        public int MinorVersion { get; private set; }

        public int PatchVersion { get; private set; }

        /// <summary>
        /// Json.NET assigns the prerelease suffix here after construction, for the same reason as
        /// BuildVersion.
        /// </summary>
        [JsonProperty]
        public string PrereleaseVersion { get; private set; }
        
        /// <summary>
        /// Any argument that is not a SemanticVersion, including null, raises ArgumentException
        /// instead of being ranked.
        /// </summary>
        public int CompareTo(object obj)
        {
            var version = obj as SemanticVersion;
            if (null == version)
            {
                throw new ArgumentException("Object is not Semantic Version", "obj");
            }

            return CompareTo(version);
        }

        public int CompareTo(SemanticVersion other)
        {
            if (null == other)
            {
                throw new ArgumentNullException("other");
            }

            if (ReferenceEquals(this, other))
            {
                return 0;
            }

            // Each later part is compared only while all earlier parts tie. Example: 1.2.3 against
            // 1.10.0 stops at minor, where 2 < 10 gives -1, whatever the patch values are.
            var result = MajorVersion.CompareTo(other.MajorVersion);
            if (0 == result)
            {
                result = MinorVersion.CompareTo(other.MinorVersion);
                if (0 == result)
                {
                    result = PatchVersion.CompareTo(other.PatchVersion);
                    if (0 == result)
                    {
                        // Prerelease is compared before build, so 1.0.0-a+9 ranks below 1.0.0-b+1.
                        result = ComparePrereleaseVersions(PrereleaseVersion, other.PrereleaseVersion);
                        if (0 == result)
                        {
                            // Build suffixes take part in ordering, so 1.0.0+1 and 1.0.0+2 do not
                            // compare as 0.
                            result = CompareBuildVersions(BuildVersion, other.BuildVersion);
                        }
                    }
                }
            }

            // When the result comes from string.Compare it can be any negative or positive
            // integer, not only -1 or 1.
            return result;
        }

        public bool Equals(SemanticVersion other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (null == other)
            {
                return false;
            }

            // The suffixes are compared with string ==, which is ordinal, case-sensitive and
            // treats null and empty as different. CompareTo ignores case and treats null and empty
            // alike, so "1.0.0-RC" and "1.0.0-rc" compare as 0 yet are not Equal.
            return MajorVersion == other.MajorVersion
                && MinorVersion == other.MinorVersion
                && PatchVersion == other.PatchVersion
                && PrereleaseVersion == other.PrereleaseVersion
                && BuildVersion == other.BuildVersion;
        }

        /// <summary>
        /// A missing or empty build suffix sorts below any present one (1.0.0 &lt; 1.0.0+5), the
        /// reverse of the prerelease rule. Otherwise it walks the dot-separated identifiers in
        /// pairs and stops at the first pair that differs.
        /// </summary>
        static int CompareBuildVersions(string identifier1, string identifier2)
        {
            var result = 0;
            bool isNullOrEmpty1 = string.IsNullOrEmpty(identifier1);
            bool isNullOrEmpty2 = string.IsNullOrEmpty(identifier2);

            if (isNullOrEmpty1 && isNullOrEmpty2)
            {
                return 0;
            }

            if (isNullOrEmpty1 && !isNullOrEmpty2)
            {
                return -1;
            }

            if (!isNullOrEmpty1 && isNullOrEmpty2)
            {
                return 1;
            }

            if (!isNullOrEmpty1)
            {
                var seperator = new char[] { '.' };

                // RemoveEmptyEntries makes "a..b" compare the same as "a.b".
                var identifierParts = identifier1.Split(seperator, StringSplitOptions.RemoveEmptyEntries);
                var versionParts = identifier2.Split(seperator, StringSplitOptions.RemoveEmptyEntries);
                for (var i = 0; i < Math.Max(identifierParts.Length, versionParts.Length); i++)
                {
                    // If this side runs out of identifiers first, the shorter list sorts lower:
                    // "exp" against "exp.1" gives -1 at i = 1.
                    if (i == identifierParts.Length && i != versionParts.Length)
                    {
                        result = -1;
                        break;
                    }

                    if (i != identifierParts.Length && i == versionParts.Length)
                    {
                        result = 1;
                        break;
                    }

                    string valueFromPart1 = identifierParts[i];
                    string valueFromPart2 = versionParts[i];

                    // compare as ints when possible
                    if (AllDigitsRegex.IsMatch(valueFromPart1) && AllDigitsRegex.IsMatch(valueFromPart2))
                    {
                        var intValueOfPart1 = int.Parse(valueFromPart1, CultureInfo.InvariantCulture);
                        var intValueOfPart2 = int.Parse(valueFromPart2, CultureInfo.InvariantCulture);

                        // Numeric ordering puts "2" before "10", whereas text ordering would put
                        // "10" first.
                        result = intValueOfPart1.CompareTo(intValueOfPart2);
                    }
                    else
                    {
                        // A mixed or non-numeric pair falls back to text: "1" against "beta" is
                        // negative because '1' comes before 'B' in ordinal order.
                        result = string.Compare(valueFromPart1, valueFromPart2, StringComparison.OrdinalIgnoreCase);
                    }

                    if (0 != result)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Uses the same pairwise walk as CompareBuildVersions, except that a missing or empty
        /// prerelease sorts above any present one, so 1.0.0 &gt; 1.0.0-rc.1.
        /// </summary>
        static int ComparePrereleaseVersions(string identifier1, string identifier2)
        {
            var result = 0;
            bool isNullOrEmpty1 = string.IsNullOrEmpty(identifier1);
            bool isNullOrEmpty2 = string.IsNullOrEmpty(identifier2);

            if (isNullOrEmpty1 && isNullOrEmpty2)
            {
                return 0;
            }

            if (isNullOrEmpty1 && !isNullOrEmpty2)
            {
                return 1;
            }

            if (!isNullOrEmpty1 && isNullOrEmpty2)
            {
                return -1;
            }

            if (!isNullOrEmpty1)
            {
                var seperator = new char[] { '.' };

                var identifierParts = identifier1.Split(seperator, StringSplitOptions.RemoveEmptyEntries);
                var versionParts = identifier2.Split(seperator, StringSplitOptions.RemoveEmptyEntries);
                // Trace for "alpha.2" against "alpha.10": at i = 0 the identifiers tie as text, at
                // i = 1 both are numeric, and 2 < 10 gives -1.
                for (var i = 0; i < Math.Max(identifierParts.Length, versionParts.Length); i++)
                {
                    // For "rc" against "rc.1", only the second has an identifier at i = 1, so the
                    // shorter one ranks lower.
                    if (i == identifierParts.Length && i != versionParts.Length)
                    {
                        result = -1;
                        break;
                    }

                    if (i != identifierParts.Length && i == versionParts.Length)
                    {
                        result = 1;
                        break;
                    }

                    string valueFromPart1 = identifierParts[i];
                    string valueFromPart2 = versionParts[i];

                    // compare as ints when possible
                    if (AllDigitsRegex.IsMatch(valueFromPart1) && AllDigitsRegex.IsMatch(valueFromPart2))
                    {
                        var intValueOfPart1 = int.Parse(valueFromPart1, CultureInfo.InvariantCulture);
                        var intValueOfPart2 = int.Parse(valueFromPart2, CultureInfo.InvariantCulture);

                        result = intValueOfPart1.CompareTo(intValueOfPart2);
                    }
                    else
                    {
                        result = string.Compare(valueFromPart1, valueFromPart2, StringComparison.OrdinalIgnoreCase);
                    }

                    if (0 != result)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// A null argument or one of another type returns false instead of throwing, unlike
        /// CompareTo(object).
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var version = obj as SemanticVersion;
            if (null == version)
            {
                return false;
            }

            return Equals(version);
        }

        /// <summary>
        /// Mixes in the same five parts that Equals uses, so instances that are Equal hash alike. A
        /// null suffix is skipped, while an empty one still mixes in its own hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;

            hash = hash * 37 + MajorVersion;
            hash = hash * 37 + MinorVersion;
            hash = hash * 37 + PatchVersion;
            hash = null != PrereleaseVersion ? hash * 37 + PrereleaseVersion.GetHashCode() : hash;
            hash = null != BuildVersion ? hash * 37 + BuildVersion.GetHashCode() : hash;

            return hash;
        }

        /// <summary>
        /// Handles a null left operand itself: two nulls are equal, and null against a value is
        /// not.
        /// </summary>
        public static bool operator ==(SemanticVersion version, SemanticVersion other)
        {
            if (ReferenceEquals(version, null))
            {
                return ReferenceEquals(other, null);
            }

            return version.Equals(other);
        }

        public static bool operator >(SemanticVersion version, SemanticVersion other)
        {
            // This delegates to CompareTo, so a null right operand throws ArgumentNullException.
            return 0 < version.CompareTo(other);
        }

        public static bool operator >=(SemanticVersion version, SemanticVersion other)
        {
            return 0 <= version.CompareTo(other);
        }

        /// <summary>
        /// Converts directly to a System.Version
        /// </summary>
        public static implicit operator Version(SemanticVersion sv)
        {
            // The prerelease and build suffixes are dropped: "1.2.3-beta+7" becomes 1.2.3.
            return new Version(sv.MajorVersion, sv.MinorVersion, sv.PatchVersion);
        }

        public static implicit operator SemanticVersion(Version v)
        {
            // A two-part Version reports Build as -1, so it maps to patch 0: Version 2.5 becomes
            // 2.5.0. Revision is discarded and both suffixes stay null.
            return v == null ? null : new SemanticVersion(v.Major, v.Minor, v.Build < 0 ? 0 : v.Build);
        }

        public static bool operator !=(SemanticVersion version, SemanticVersion other)
        {
            if (ReferenceEquals(version, null))
            {
                return !ReferenceEquals(other, null);
            }

            return !version.Equals(other);
        }

        public static bool operator <(SemanticVersion version, SemanticVersion other)
        {
            // Only the sign is tested, so the size of a string.Compare result never matters.
            return 0 > version.CompareTo(other);
        }

        public static bool operator <=(SemanticVersion version, SemanticVersion other)
        {
            return 0 >= version.CompareTo(other);
        }

        public override string ToString()
        {
            // An empty suffix is written like a missing one, so a version whose prerelease is ""
            // prints as "1.0.0"; a full example prints as "1.2.3-beta.1+exp.5".
            return string.Format(CultureInfo.InvariantCulture,
                "{0}.{1}.{2}{3}{4}",
                MajorVersion,
                MinorVersion,
                PatchVersion,
                !string.IsNullOrEmpty(PrereleaseVersion) ? "-" + PrereleaseVersion : string.Empty,
                !string.IsNullOrEmpty(BuildVersion) ? "+" + BuildVersion : string.Empty);
        }
    }
}
