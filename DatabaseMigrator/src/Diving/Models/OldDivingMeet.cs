/*
 * Row shape of a legacy meet, the root of the data: teams and events hang off it through
 * DivingMeetId. Start and end dates are stored as nullable ticks under the StartDate and EndDate
 * column names and read back as DateTime values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DatabaseMigrator.Diving.Models
{
    public class OldDivingMeet
    {
        public long? EndDateTicks { get; set; }
        [NotMapped]
        public DateTime? EndDate
        {
            get
            {
                if (EndDateTicks == null)
                    return null;
                return new DateTime(EndDateTicks.Value);
            }
        }
        public string Host { get; set; }
        public bool IsArchived { get; set; }
        public string Location { get; set; }
        public long? StartDateTicks { get; set; }
        [NotMapped]
        public DateTime? StartDate
        {
            get
            {
                if (StartDateTicks == null)
                    return null;
                return new DateTime(StartDateTicks.Value);
            }
        }
        public string Title { get; set; }
        public int Id { get; set; }

        /// <summary>
        /// These are not virtual and have no lazy loader. They are filled only by Include, explicit
        /// loading or fix-up from tracked rows.
        /// </summary>
        public ICollection<OldTeam> Teams { get; set; }
        public ICollection<OldDivingEvent> DivingEvents { get; set; }
    }
}
