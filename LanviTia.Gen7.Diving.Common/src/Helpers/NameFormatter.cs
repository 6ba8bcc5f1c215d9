/*
 * Turns a diver's own name and synchro partner name into display strings for four outputs:
 * leaderboard, report, scoreboard and screen. Each output has its own casing and format settings
 * for individual and for synchronized events. UpdateCasingAndFormat copies those sixteen settings
 * from DivingSettings into static properties, which every later call reads. Each name is built in
 * three steps: family and given name are cased separately, only the scoreboard then passes them
 * through RemoveDiacritics, and FormatName assembles them. The GetFormattedNameFor methods join
 * the diver's and partner's names for synchro events and fall back to a resource string when the
 * diver's name is empty.
 */
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Settings;
using System.Linq;

namespace LanviTia.Gen7.Diving.Common.Helpers
{
    /// <summary>
    /// The settings live in static properties, so one UpdateCasingAndFormat call changes output for
    /// every caller in the process. Until that call runs, each property holds its enum type's
    /// default value.
    /// </summary>
    public static class NameFormatter
    {
        /// <summary>
        /// Sixteen properties: one casing and one format for each of the four outputs times the two
        /// event kinds. Only UpdateCasingAndFormat in this class assigns them, through the private
        /// setters.
        /// </summary>
        public static NameCasing LeaderboardNameCasingIndiv { get; private set; }
        public static NameCasing LeaderboardNameCasingSynchro { get; private set; }
        public static NameFormat LeaderboardNameFormatIndiv { get; private set; }
        public static NameFormat LeaderboardNameFormatSynchro { get; private set; }
        public static NameCasing ReportNameCasingIndiv { get; private set; }
        public static NameCasing ReportNameCasingSynchro { get; private set; }
        public static NameFormat ReportNameFormatIndiv { get; private set; }
        public static NameFormat ReportNameFormatSynchro { get; private set; }
        public static NameCasing ScoreboardNameCasingIndiv { get; private set; }
        public static NameCasing ScoreboardNameCasingSynchro { get; private set; }
        public static NameFormat ScoreboardNameFormatIndiv { get; private set; }
        public static NameFormat ScoreboardNameFormatSynchro { get; private set; }
        public static NameCasing ScreenNameCasingIndiv { get; private set; }
        public static NameCasing ScreenNameCasingSynchro { get; private set; }
        public static NameFormat ScreenNameFormatIndiv { get; private set; }
        public static NameFormat ScreenNameFormatSynchro { get; private set; }

        /// <summary>
        /// Both FullNameUppercase and LastNameUppercase casing uppercase the family name; only
        /// FullNameUppercase also uppercases the given name. With LastNameUppercase casing,
        /// "Berg"/"Anna" becomes "Anna BERG" in FirstNameLastName order.
        /// The same rule is repeated below for every output and event kind.
        /// </summary>
        private static string FamilyNameLeaderboardIndiv(this string str) => LeaderboardNameCasingIndiv switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            NameCasing.LastNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        /// <summary>
        /// Callers reach these helpers only through ?. on the name, so str is never null here.
        /// ToUpperInvariant keeps the result the same whatever the current culture is.
        /// </summary>
        private static string FamilyNameLeaderboardSynchro(this string str) => LeaderboardNameCasingSynchro switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            NameCasing.LastNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        private static string FamilyNameReportIndiv(this string str) => ReportNameCasingIndiv switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            NameCasing.LastNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        private static string FamilyNameReportSynchro(this string str) => ReportNameCasingSynchro switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            NameCasing.LastNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        private static string FamilyNameScoreboardIndiv(this string str) => ScoreboardNameCasingIndiv switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            NameCasing.LastNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        private static string FamilyNameScoreboardSynchro(this string str) => ScoreboardNameCasingSynchro switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            NameCasing.LastNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        private static string FamilyNameScreenIndiv(this string str) => ScreenNameCasingIndiv switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            NameCasing.LastNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        private static string FamilyNameScreenSynchro(this string str) => ScreenNameCasingSynchro switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            NameCasing.LastNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        /// <summary>
        /// A null or whitespace given name falls back to the family name alone, except with
        /// FirstNameOnly, which returns the given name as is. For "Berg"/"Anna": LastNameFirstName
        /// "Berg, Anna", FirstNameLastName "Anna Berg", FirstInitLastName "A. Berg",
        /// FirstNameLastInit "Anna B.", LastNameFirstInit "Berg, A.". Any unlisted format
        /// (LastNameOnly) gives "Berg".
        /// </summary>
        private static string FormatName(string familyName, string givenName, NameFormat nameFormat) => nameFormat switch
        {
            NameFormat.FirstNameOnly => givenName,
            NameFormat.LastNameFirstName => string.IsNullOrWhiteSpace(givenName) ? familyName : $"{familyName}, {givenName}",
            NameFormat.FirstNameLastName => string.IsNullOrWhiteSpace(givenName) ? familyName : $"{givenName} {familyName}",
            NameFormat.FirstInitLastName => string.IsNullOrWhiteSpace(givenName) ? familyName : $"{givenName.FirstOrDefault()}. {familyName}",
            NameFormat.FirstNameLastInit => string.IsNullOrWhiteSpace(givenName) ? familyName : $"{givenName} {familyName.FirstOrDefault()}.",
            NameFormat.LastNameFirstInit => string.IsNullOrWhiteSpace(givenName) ? familyName : $"{familyName}, {givenName.FirstOrDefault()}.",
            _ => familyName,
        };

        /// <summary>
        /// Precondition: diver and its DivingEvent must be non-null, since DivingEvent is read
        /// without a null check. Both names take the event's own synchro flag, so in a synchro
        /// event both go through the synchro settings. For example, "Anna Berg" with partner "Lisa
        /// Holm" gives "Anna Berg / Lisa Holm", and an empty partner name gives "Anna Berg" alone.
        /// </summary>
        public static string GetFormattedNameForLeaderboard(this Diver diver)
        {
            string regNameIndiv = diver.GetNameForLeaderboard(diver.DivingEvent.IsSynchro);
            string regNameSynchro = diver.GetSynchroNameForLeaderboard(diver.DivingEvent.IsSynchro);

            // A null or whitespace diver name yields the localized placeholder even when the
            // partner has a name. This happens, for example, with a missing Athlete, or with
            // FirstNameOnly and no given name.
            if (!string.IsNullOrWhiteSpace(regNameIndiv))
            {
                // In an individual event the partner is never appended, whatever SynchroAthlete
                // holds.
                if (diver.DivingEvent.IsSynchro && !string.IsNullOrWhiteSpace(regNameSynchro))
                {
                    return $"{regNameIndiv} / {regNameSynchro}";
                }

                return regNameIndiv;
            }

            return Properties.Resources.Diver;
        }

        /// <summary>
        /// Same flow as the leaderboard version, driven by the report settings.
        /// </summary>
        public static string GetFormattedNameForReport(this Diver diver)
        {
            string regNameIndiv = diver.GetNameForReport(diver.DivingEvent.IsSynchro);
            string regNameSynchro = diver.GetSynchroNameForReport(diver.DivingEvent.IsSynchro);

            if (!string.IsNullOrWhiteSpace(regNameIndiv))
            {
                if (diver.DivingEvent.IsSynchro && !string.IsNullOrWhiteSpace(regNameSynchro))
                {
                    return $"{regNameIndiv} / {regNameSynchro}";
                }

                return regNameIndiv;
            }

            return Properties.Resources.Diver;
        }

        public static string GetFormattedNameForScoreboard(this Diver diver)
        {
            string regNameIndiv = diver.GetNameForScoreboard(diver.DivingEvent.IsSynchro);
            string regNameSynchro = diver.GetSynchroNameForScoreboard(diver.DivingEvent.IsSynchro);

            if (!string.IsNullOrWhiteSpace(regNameIndiv))
            {
                if (diver.DivingEvent.IsSynchro && !string.IsNullOrWhiteSpace(regNameSynchro))
                {
                    // The scoreboard joins the pair without spaces, unlike the other outputs' " /
                    // ". With FullNameUppercase and FirstInitLastName this gives "A. BERG/L.
                    // HOLM".
                    return $"{regNameIndiv}/{regNameSynchro}";
                }

                return regNameIndiv;
            }

            return Properties.Resources.Diver;
        }

        /// <summary>
        /// Same flow as the leaderboard version, driven by the screen settings.
        /// </summary>
        public static string GetFormattedNameForScreen(this Diver diver)
        {
            string regNameIndiv = diver.GetNameForScreen(diver.DivingEvent.IsSynchro);
            string regNameSynchro = diver.GetSynchroNameForScreen(diver.DivingEvent.IsSynchro);

            if (!string.IsNullOrWhiteSpace(regNameIndiv))
            {
                if (diver.DivingEvent.IsSynchro && !string.IsNullOrWhiteSpace(regNameSynchro))
                {
                    return $"{regNameIndiv} / {regNameSynchro}";
                }

                return regNameIndiv;
            }

            return Properties.Resources.Diver;
        }

        /// <summary>
        /// Synchro events apply the synchro settings inline. Individual events delegate to the
        /// Athlete overload, which reads the individual settings.
        /// </summary>
        public static string GetNameForLeaderboard(this Diver diver, bool isSynchro)
        {
            if (isSynchro)
            {
                string familyName = diver?.Athlete?.FamilyName?.FamilyNameLeaderboardSynchro();
                string givenName = diver?.Athlete?.GivenName?.GivenNameLeaderboardSynchro();

                // With LastNameFirstInit, "Berg"/"Anna" comes back as "Berg, A.". A whitespace
                // given name gives just "Berg".
                return FormatName(familyName, givenName, LeaderboardNameFormatSynchro);
            }

            // A null diver gives null through ?. here. A null Athlete is passed on to the
            // overload, whose ?. chain feeds FormatName two nulls, so it also returns null.
            return diver?.Athlete.GetNameForLeaderboard();
        }

        /// <summary>
        /// Usable without a Diver. Casing runs before FormatName, so initials come out cased too:
        /// FullNameUppercase with FirstNameLastInit turns "Berg"/"Anna" into "ANNA B.".
        /// </summary>
        public static string GetNameForLeaderboard(this Athlete athlete)
        {
            string familyName = athlete?.FamilyName?.FamilyNameLeaderboardIndiv();
            string givenName = athlete?.GivenName?.GivenNameLeaderboardIndiv();
            return FormatName(familyName, givenName, LeaderboardNameFormatIndiv);
        }

        /// <summary>
        /// Mirrors the leaderboard pair of methods, using the report settings.
        /// </summary>
        public static string GetNameForReport(this Diver diver, bool isSynchro)
        {
            if (isSynchro)
            {
                string familyName = diver?.Athlete?.FamilyName?.FamilyNameReportSynchro();
                string givenName = diver?.Athlete?.GivenName?.GivenNameReportSynchro();

                return FormatName(familyName, givenName, ReportNameFormatSynchro);
            }

            return diver?.Athlete.GetNameForReport();
        }

        public static string GetNameForReport(this Athlete athlete)
        {
            string familyName = athlete?.FamilyName?.FamilyNameReportIndiv();
            string givenName = athlete?.GivenName?.GivenNameReportIndiv();
            return FormatName(familyName, givenName, ReportNameFormatIndiv);
        }

        /// <summary>
        /// Unlike the other outputs there is no Athlete overload, so both branches do the lookup
        /// inline. The cased name goes through RemoveDiacritics before formatting. Because ?.
        /// short-circuits the rest of the chain, a null name skips both calls and stays null.
        /// </summary>
        public static string GetNameForScoreboard(this Diver diver, bool isSynchro)
        {
            if (isSynchro)
            {
                string familyName = diver?.Athlete?.FamilyName?.FamilyNameScoreboardSynchro().RemoveDiacritics();
                string givenName = diver?.Athlete?.GivenName?.GivenNameScoreboardSynchro().RemoveDiacritics();

                return FormatName(familyName, givenName, ScoreboardNameFormatSynchro);
            }

            // Individual events use the individual scoreboard settings. The same diver can
            // therefore read differently on the scoreboard and on the screen.
            string familyName2 = diver?.Athlete?.FamilyName?.FamilyNameScoreboardIndiv().RemoveDiacritics();
            string givenName2 = diver?.Athlete?.GivenName?.GivenNameScoreboardIndiv().RemoveDiacritics();

            return FormatName(familyName2, givenName2, ScoreboardNameFormatIndiv);
        }

        public static string GetNameForScreen(this Diver diver, bool isSynchro)
        {
            if (isSynchro)
            {
                string familyName = diver?.Athlete?.FamilyName?.FamilyNameScreenSynchro();
                string givenName = diver?.Athlete?.GivenName?.GivenNameScreenSynchro();

                return FormatName(familyName, givenName, ScreenNameFormatSynchro);
            }

            // Same delegation as the leaderboard version; the screen output has no diacritic step.
            return diver?.Athlete.GetNameForScreen();
        }

        public static string GetNameForScreen(this Athlete athlete)
        {
            string familyName = athlete?.FamilyName?.FamilyNameScreenIndiv();
            string givenName = athlete?.GivenName?.GivenNameScreenIndiv();
            return FormatName(familyName, givenName, ScreenNameFormatIndiv);
        }

        /// <summary>
        /// Formats the synchro partner (SynchroAthlete) rather than the diver.
        /// GetFormattedNameForLeaderboard appends this result only in synchro events.
        /// </summary>
        public static string GetSynchroNameForLeaderboard(this Diver diver, bool isSynchro)
        {
            if (isSynchro)
            {
                string familyName = diver?.SynchroAthlete?.FamilyName?.FamilyNameLeaderboardSynchro();
                string givenName = diver?.SynchroAthlete?.GivenName?.GivenNameLeaderboardSynchro();

                return FormatName(familyName, givenName, LeaderboardNameFormatSynchro);
            }

            // Outside synchro events the partner is cased and formatted with the individual
            // leaderboard settings.
            string familyName2 = diver?.SynchroAthlete?.FamilyName?.FamilyNameLeaderboardIndiv();
            string givenName2 = diver?.SynchroAthlete?.GivenName?.GivenNameLeaderboardIndiv();

            return FormatName(familyName2, givenName2, LeaderboardNameFormatIndiv);
        }

        /// <summary>
        /// Partner counterpart of GetNameForReport, switching between synchro and individual report
        /// settings.
        /// </summary>
        public static string GetSynchroNameForReport(this Diver diver, bool isSynchro)
        {
            if (isSynchro)
            {
                string familyName = diver?.SynchroAthlete?.FamilyName?.FamilyNameReportSynchro();
                string givenName = diver?.SynchroAthlete?.GivenName?.GivenNameReportSynchro();

                return FormatName(familyName, givenName, ReportNameFormatSynchro);
            }

            string familyName2 = diver?.SynchroAthlete?.FamilyName?.FamilyNameReportIndiv();
            string givenName2 = diver?.SynchroAthlete?.GivenName?.GivenNameReportIndiv();

            return FormatName(familyName2, givenName2, ReportNameFormatIndiv);
        }

        /// <summary>
        /// Same partner logic as the leaderboard version, plus RemoveDiacritics after casing, as in
        /// GetNameForScoreboard.
        /// </summary>
        public static string GetSynchroNameForScoreboard(this Diver diver, bool isSynchro)
        {
            if (isSynchro)
            {
                string familyName = diver?.SynchroAthlete?.FamilyName?.FamilyNameScoreboardSynchro().RemoveDiacritics();
                string givenName = diver?.SynchroAthlete?.GivenName?.GivenNameScoreboardSynchro().RemoveDiacritics();

                return FormatName(familyName, givenName, ScoreboardNameFormatSynchro);
            }

            string familyName2 = diver?.SynchroAthlete?.FamilyName?.FamilyNameScoreboardIndiv().RemoveDiacritics();
            string givenName2 = diver?.SynchroAthlete?.GivenName?.GivenNameScoreboardIndiv().RemoveDiacritics();

            return FormatName(familyName2, givenName2, ScoreboardNameFormatIndiv);
        }

        /// <summary>
        /// Partner counterpart of GetNameForScreen; no diacritic step here either.
        /// </summary>
        public static string GetSynchroNameForScreen(this Diver diver, bool isSynchro)
        {
            if (isSynchro)
            {
                string familyName = diver?.SynchroAthlete?.FamilyName?.FamilyNameScreenSynchro();
                string givenName = diver?.SynchroAthlete?.GivenName?.GivenNameScreenSynchro();

                return FormatName(familyName, givenName, ScreenNameFormatSynchro);
            }

            string familyName2 = diver?.SynchroAthlete?.FamilyName?.FamilyNameScreenIndiv();
            string givenName2 = diver?.SynchroAthlete?.GivenName?.GivenNameScreenIndiv();

            return FormatName(familyName2, givenName2, ScreenNameFormatIndiv);
        }

        /// <summary>
        /// Given names change only under FullNameUppercase; LastNameUppercase leaves them as entered.
        /// </summary>
        private static string GivenNameLeaderboardIndiv(this string str) => LeaderboardNameCasingIndiv switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        private static string GivenNameLeaderboardSynchro(this string str) => LeaderboardNameCasingSynchro switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        private static string GivenNameReportIndiv(this string str) => ReportNameCasingIndiv switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        private static string GivenNameReportSynchro(this string str) => ReportNameCasingSynchro switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        private static string GivenNameScoreboardIndiv(this string str) => ScoreboardNameCasingIndiv switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        private static string GivenNameScoreboardSynchro(this string str) => ScoreboardNameCasingSynchro switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        private static string GivenNameScreenIndiv(this string str) => ScreenNameCasingIndiv switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        private static string GivenNameScreenSynchro(this string str) => ScreenNameCasingSynchro switch
        {
            NameCasing.FullNameUppercase => str.ToUpperInvariant(),
            _ => str,
        };

        /// <summary>
        /// Copies all sixteen values from settings, which must be non-null because it is
        /// dereferenced directly. Call it before formatting any names and again after each settings
        /// change. Strings formatted earlier are not recomputed.
        /// </summary>
        public static void UpdateCasingAndFormat(DivingSettings settings)
        {
            ScreenNameCasingIndiv = settings.ScreenNameCasingIndiv;
            ScreenNameCasingSynchro = settings.ScreenNameCasingSynchro;
            ScoreboardNameCasingIndiv = settings.ScoreboardNameCasingIndiv;
            ScoreboardNameCasingSynchro = settings.ScoreboardNameCasingSynchro;
            ScreenNameFormatIndiv = settings.ScreenNameFormatIndiv;
            ScreenNameFormatSynchro = settings.ScreenNameFormatSynchro;
            ScoreboardNameFormatIndiv = settings.ScoreboardNameFormatIndiv;
            ScoreboardNameFormatSynchro = settings.ScoreboardNameFormatSynchro;
            LeaderboardNameFormatIndiv = settings.LeaderboardNameFormatIndiv;
            LeaderboardNameFormatSynchro = settings.LeaderboardNameFormatSynchro;
            LeaderboardNameCasingIndiv = settings.LeaderboardNameCasingIndiv;
            LeaderboardNameCasingSynchro = settings.LeaderboardNameCasingSynchro;
            ReportNameFormatIndiv = settings.ReportNameFormatIndiv;
            ReportNameFormatSynchro = settings.ReportNameFormatSynchro;
            ReportNameCasingIndiv = settings.ReportNameCasingIndiv;
            ReportNameCasingSynchro = settings.ReportNameCasingSynchro;
        }
    }
}
