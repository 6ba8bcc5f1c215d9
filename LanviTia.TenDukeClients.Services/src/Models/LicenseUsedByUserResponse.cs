/*
 * Maps a detailed license record: validity and seat totals, the licensed item, the effective
 * license model with its credit, assignment, session and lease rules, four credit arrays, the
 * owner, and assignments. Those assignments nest sessions, which nest leases and anchors. Every
 * timestamp is a DateTimeOffset, so the payload's offset is kept. No serialization attributes
 * appear, so each property binds to the key matching its name, and renaming one changes what it
 * reads. Nested classes are reused where shapes repeat, such as ScopeBinding, CountLimit and
 * LeaseModeSettings.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class LicenseUsedByUserResponse
    {

        public string id { get; set; }
        /// <summary>
        /// Non-nullable DateTimeOffset. An absent key leaves DateTimeOffset.MinValue, and a JSON
        /// null cannot be stored; Newtonsoft.Json and System.Text.Json both raise an error for it
        /// by default. The same holds for every DateTimeOffset field in this class and its nested
        /// classes.
        /// </summary>
        public DateTimeOffset created { get; set; }
        public string authorId { get; set; }
        public DateTimeOffset modified { get; set; }
        public string editorId { get; set; }
        public DateTimeOffset validFrom { get; set; }
        public DateTimeOffset validUntil { get; set; }
        /// <summary>
        /// An absent key reads as false, the same as an explicit false.
        /// </summary>
        public bool active { get; set; }
        public string entitlementId { get; set; }
        public LicensedItem licensedItem { get; set; }
        public string licenseModelId { get; set; }
        public string licenseModelName { get; set; }
        public EffectiveLicenseModel effectiveLicenseModel { get; set; }
        /// <summary>
        /// Arrays stay null rather than empty when their key is absent, so code iterating this or
        /// any array below must check for null first.
        /// </summary>
        public ScopeBinding[] scopeBindings { get; set; }
        /// <summary>
        /// The three seat counters are independent ints; nothing here relates taken and reserved to
        /// the total, and an absent counter reads as 0.
        /// </summary>
        public int seatsTaken { get; set; }
        public int seatsReserved { get; set; }
        public int seatsTotal { get; set; }
        /// <summary>
        /// One array per credit type; each element carries its own validity window and active flag,
        /// separate from the license's own.
        /// </summary>
        public SeatCountCredit[] seatCountCredits { get; set; }
        public SeatReservationCredit[] seatReservationCredits { get; set; }
        public UseCountCredit[] useCountCredits { get; set; }
        public UseTimeCredit[] useTimeCredits { get; set; }
        public Owner owner { get; set; }
        public Assignment[] assignments { get; set; }

        public class LicensedItem
        {
            public string id { get; set; }
            public DateTimeOffset created { get; set; }
            public string authorId { get; set; }
            public DateTimeOffset modified { get; set; }
            public string editorId { get; set; }
            public string name { get; set; }
            public string displayName { get; set; }
            public string description { get; set; }
            public string type { get; set; }
            /// <summary>
            /// Untyped elements; callers must cast or inspect them.
            /// </summary>
            public object[] aggregatedItems { get; set; }
        }

        public class EffectiveLicenseModel
        {
            public string id { get; set; }
            public DateTimeOffset created { get; set; }
            public string authorId { get; set; }
            public DateTimeOffset modified { get; set; }
            public string editorId { get; set; }
            public string name { get; set; }
            public string description { get; set; }
            /// <summary>
            /// The credit, assignment, session and lease rules are separate nested objects, each
            /// null when its key is absent.
            /// </summary>
            public LicenseModelCredits credits { get; set; }
            public LicenseModelAssignments assignments { get; set; }
            public LicenseModelSessions sessions { get; set; }
            public LicenseModelLeases leases { get; set; }
            /// <summary>
            /// locking and versions are free strings; this class does not restrict their values.
            /// </summary>
            public string locking { get; set; }
            public string versions { get; set; }

            public class LicenseModelCredits
            {
                public string allowedOveruse { get; set; }
                public string type { get; set; }
            }

            public class LicenseModelAssignments
            {
                public string[] anchors { get; set; }
                public string reservations { get; set; }
                public string reassignments { get; set; }
                /// <summary>
                /// An absent maxCount reads as 0, the same as an explicit limit of zero.
                /// </summary>
                public int maxCount { get; set; }
            }

            public class LicenseModelSessions
            {
                public string[] anchors { get; set; }
                /// <summary>
                /// online, offline and total all use CountLimit, so a change to CountLimit changes
                /// all three limits.
                /// </summary>
                public CountLimit online { get; set; }
                public CountLimit offline { get; set; }
                public CountLimit total { get; set; }

                public class CountLimit
                {
                    public int maxCount { get; set; }
                }
            }

            public class LicenseModelLeases
            {
                public string[] anchors { get; set; }
                /// <summary>
                /// online and offline share LeaseModeSettings, so both modes always have the same
                /// set of fields.
                /// </summary>
                public LeaseModeSettings online { get; set; }
                public LeaseModeSettings offline { get; set; }

                public class LeaseModeSettings
                {
                    public int maxLeaseTime { get; set; }
                    public LeaseExtension extension { get; set; }
                    public LeaseRelease release { get; set; }
                }

                public class LeaseExtension
                {
                    /// <summary>
                    /// allowed and authorization are strings, while LeaseRelease.allow is a bool,
                    /// so the extension and release switches are read differently.
                    /// </summary>
                    public string allowed { get; set; }
                    public string authorization { get; set; }
                }

                public class LeaseRelease
                {
                    public bool allow { get; set; }
                    /// <summary>
                    /// cooldown is an int that reads as 0 when absent.
                    /// </summary>
                    public int cooldown { get; set; }
                }
            }
        }

        /// <summary>
        /// Reused for the license's own bindings and inside the seat-count, use-count and use-time
        /// credits.
        /// </summary>
        public class ScopeBinding
        {
            public string type { get; set; }
            public string externalId { get; set; }
            public string externalName { get; set; }
        }

        /// <summary>
        /// The credit classes repeat the same header of id, audit, validity, active, licenseId,
        /// licenseTransactionItemId and objectType fields without a common base class, so shared
        /// handling must be written once per type.
        /// </summary>
        public class SeatCountCredit
        {
            public string id { get; set; }
            public DateTimeOffset created { get; set; }
            public string authorId { get; set; }
            public DateTimeOffset modified { get; set; }
            public string editorId { get; set; }
            public DateTimeOffset validFrom { get; set; }
            public DateTimeOffset validUntil { get; set; }
            public bool active { get; set; }
            public string licenseId { get; set; }
            public string licenseTransactionItemId { get; set; }
            public string objectType { get; set; }
            public string allowedVersions { get; set; }
            public string allowedVersionsDescription { get; set; }
            public ScopeBinding[] scopeBindings { get; set; }
            public int seatCount { get; set; }
            /// <summary>
            /// seatCount and seatsConsumed are separate ints; absent values read as 0.
            /// </summary>
            public int seatsConsumed { get; set; }
        }

        /// <summary>
        /// Unlike the other three credit classes, this one has no allowedVersions,
        /// allowedVersionsDescription or scopeBindings fields.
        /// </summary>
        public class SeatReservationCredit
        {
            public string id { get; set; }
            public DateTimeOffset created { get; set; }
            public string authorId { get; set; }
            public DateTimeOffset modified { get; set; }
            public string editorId { get; set; }
            public DateTimeOffset validFrom { get; set; }
            public DateTimeOffset validUntil { get; set; }
            public bool active { get; set; }
            public string licenseId { get; set; }
            public string licenseTransactionItemId { get; set; }
            public string objectType { get; set; }
            public int seatReservationCount { get; set; }
            public int seatReservationsConsumed { get; set; }
        }

        public class UseCountCredit
        {
            public string id { get; set; }
            public DateTimeOffset created { get; set; }
            public string authorId { get; set; }
            public DateTimeOffset modified { get; set; }
            public string editorId { get; set; }
            public DateTimeOffset validFrom { get; set; }
            public DateTimeOffset validUntil { get; set; }
            public bool active { get; set; }
            public string licenseId { get; set; }
            public string licenseTransactionItemId { get; set; }
            public string objectType { get; set; }
            public string allowedVersions { get; set; }
            public string allowedVersionsDescription { get; set; }
            public ScopeBinding[] scopeBindings { get; set; }
            /// <summary>
            /// useCount and countUsed are plain ints with the same default-to-zero behavior as the
            /// seat counters.
            /// </summary>
            public int useCount { get; set; }
            public int countUsed { get; set; }
        }

        public class UseTimeCredit
        {
            public string id { get; set; }
            public DateTimeOffset created { get; set; }
            public string authorId { get; set; }
            public DateTimeOffset modified { get; set; }
            public string editorId { get; set; }
            public DateTimeOffset validFrom { get; set; }
            public DateTimeOffset validUntil { get; set; }
            public bool active { get; set; }
            public string licenseId { get; set; }
            public string licenseTransactionItemId { get; set; }
            public string objectType { get; set; }
            public string allowedVersions { get; set; }
            public string allowedVersionsDescription { get; set; }
            public ScopeBinding[] scopeBindings { get; set; }
            /// <summary>
            /// useTime and timeUsed are plain ints; this class gives them no unit or bound.
            /// </summary>
            public int useTime { get; set; }
            public int timeUsed { get; set; }
        }

        /// <summary>
        /// Holds the owner's profile, including email, names and phone number. lastSignOn is a
        /// non-nullable DateTimeOffset like the other timestamps, so a null there is rejected
        /// rather than stored.
        /// </summary>
        public class Owner
        {
            public string objectType { get; set; }
            public string id { get; set; }
            public DateTimeOffset created { get; set; }
            public string authorId { get; set; }
            public DateTimeOffset modified { get; set; }
            public string editorId { get; set; }
            public string displayName { get; set; }
            public string email { get; set; }
            public string firstName { get; set; }
            public string lastName { get; set; }
            public DateTimeOffset validFrom { get; set; }
            public DateTimeOffset validUntil { get; set; }
            public DateTimeOffset lastSignOn { get; set; }
            public string nickname { get; set; }
            public string picture { get; set; }
            public string phoneNumber { get; set; }
            public string professionalTitle { get; set; }
        }

        /// <summary>
        /// Each assignment holds sessions, and each session holds its own leases and anchors, so
        /// data is reached through three levels of arrays, any of which may be null.
        /// </summary>
        public class Assignment
        {
            public string id { get; set; }
            public DateTimeOffset created { get; set; }
            public string authorId { get; set; }
            public DateTimeOffset modified { get; set; }
            public string editorId { get; set; }
            public DateTimeOffset validFrom { get; set; }
            public DateTimeOffset validUntil { get; set; }
            public string type { get; set; }
            public Session[] sessions { get; set; }

            public class Session
            {
                public string id { get; set; }
                public DateTimeOffset created { get; set; }
                public string authorId { get; set; }
                public DateTimeOffset modified { get; set; }
                public string editorId { get; set; }
                public DateTimeOffset validFrom { get; set; }
                public DateTimeOffset validUntil { get; set; }
                public Lease[] leases { get; set; }
                /// <summary>
                /// Session anchors are typed as SessionAnchor, whereas Lease.anchors is object[],
                /// so only session-level anchors can be read without casting.
                /// </summary>
                public SessionAnchor[] anchors { get; set; }

                public class Lease
                {
                    public string id { get; set; }
                    public DateTimeOffset created { get; set; }
                    public string authorId { get; set; }
                    public DateTimeOffset modified { get; set; }
                    public string editorId { get; set; }
                    public DateTimeOffset validFrom { get; set; }
                    public DateTimeOffset validUntil { get; set; }
                    public string mode { get; set; }
                    public string version { get; set; }
                    public object[] anchors { get; set; }
                }

                public class SessionAnchor
                {
                    public string id { get; set; }
                    public DateTimeOffset created { get; set; }
                    public string authorId { get; set; }
                    public DateTimeOffset modified { get; set; }
                    public string editorId { get; set; }
                    public string type { get; set; }
                    public string externalId { get; set; }
                    public string externalName { get; set; }
                }
            }
        }
    }
}
