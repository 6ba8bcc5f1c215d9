/*
 * Describes one licensed item held under an entitlement: its validity window, owner, license
 * model, seat tallies and four arrays of credits, each credit with its own window and active flag.
 * Unlike the other models it uses DateTimeOffset, so times keep their UTC offset, and it names the
 * type field objectType instead of __objType.
 */
using System;

namespace LanviTia.TenDukeClients.Services.Models
{
    public class LicensedItemsForEntitlement
    {
        public string id { get; set; }
        /// <summary>
        /// Nothing checks that validFrom comes before validUntil, and an unset DateTimeOffset reads
        /// as DateTimeOffset.MinValue.
        /// </summary>
        public DateTimeOffset validFrom { get; set; }
        public DateTimeOffset validUntil { get; set; }
        public Licenseditem licensedItem { get; set; }
        public Seatcountcredit[] seatCountCredits { get; set; }
        public Seatreservationcredit[] seatReservationCredits { get; set; }
        public Usetimecredit[] useTimeCredits { get; set; }
        public Usecountcredit[] useCountCredits { get; set; }
        /// <summary>
        /// scopeBindings is typed object[], so its elements have no shape here and must be cast or
        /// inspected by whoever reads them.
        /// </summary>
        public object[] scopeBindings { get; set; }
        public bool active { get; set; }
        public Owner owner { get; set; }
        public string entitlementId { get; set; }
        public string licenseModelId { get; set; }
        public string licenseModelName { get; set; }
        /// <summary>
        /// The three seat counts are independent ints that nothing ties together; a record can hold
        /// seatsTaken 12 with seatsTotal 10, or differ from the seatCount sum of seatCountCredits.
        /// </summary>
        public int seatsTaken { get; set; }
        public int seatsReserved { get; set; }
        public int seatsTotal { get; set; }

        public class Licenseditem
        {
            public string id { get; set; }
            public string name { get; set; }
            public string displayName { get; set; }
            public string description { get; set; }
        }

        public class Owner
        {
            public string objectType { get; set; }
            public string id { get; set; }
            public DateTimeOffset created { get; set; }
            public string authorId { get; set; }
            public string name { get; set; }
            public string type { get; set; }
            public string description { get; set; }
        }

        /// <summary>
        /// Only this credit type holds counts, seatCount and seatsConsumed. The reservation,
        /// use-time and use-count credits below hold just an id, a window, a type name and an
        /// active flag.
        /// </summary>
        public class Seatcountcredit
        {
            public string id { get; set; }
            public DateTimeOffset validFrom { get; set; }
            public DateTimeOffset validUntil { get; set; }
            public string objectType { get; set; }
            public int seatCount { get; set; }
            public int seatsConsumed { get; set; }
            public bool active { get; set; }
        }

        public class Seatreservationcredit
        {
            public string id { get; set; }
            public DateTimeOffset validFrom { get; set; }
            public DateTimeOffset validUntil { get; set; }
            public string objectType { get; set; }
            public bool active { get; set; }
        }

        public class Usetimecredit
        {
            public string id { get; set; }
            public DateTimeOffset validFrom { get; set; }
            public DateTimeOffset validUntil { get; set; }
            public string objectType { get; set; }
            public bool active { get; set; }
        }

        public class Usecountcredit
        {
            public string id { get; set; }
            public DateTimeOffset validFrom { get; set; }
            public DateTimeOffset validUntil { get; set; }
            public string objectType { get; set; }
            public bool active { get; set; }
        }
    }
}
