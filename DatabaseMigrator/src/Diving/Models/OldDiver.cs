/*
 * Row shape of one athlete's entry in a legacy event, with an optional synchro partner, scores,
 * cut state and dives. The entry time is stored as raw ticks, and TimeEntered converts it to a
 * DateTime when read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using LanviTia.CommonData.Enums;

namespace DatabaseMigrator.Diving.Models
{
    public class OldDiver
    {
        public int AthleteId { get; set; }
        public AthleteStatus AthleteStatus { get; set; }
        public int? CutAfterRound { get; set; }
        public int DivingEventId { get; set; }
        public int Id { get; set; }
        public bool IsCut { get; set; }
        public string MeetManagementId { get; set; }
        public int? Order { get; set; }
        public int RecvdOrder { get; set; }
        public decimal? StartingScore { get; set; }
        public int SubEventId { get; set; }
        public int? SynchroAthleteId { get; set; }
        /// <summary>
        /// Stored in the TimeEntered column by OldDivingContext, which keeps it from clashing with
        /// the unmapped wrapper below.
        /// </summary>
        public long? TimeEnteredTicks { get; set; }
        /// <summary>
        /// Read-only, so changing the time means setting TimeEnteredTicks; null ticks give null,
        /// and 0 ticks give DateTime.MinValue.
        /// </summary>
        [NotMapped]
        public DateTime? TimeEntered
        {
            get
            {
                if (TimeEnteredTicks == null)
                    return null;
                return new DateTime(TimeEnteredTicks.Value);
            }
        }
        public decimal? TotalScore { get; set; }

        public virtual OldAthlete Athlete { get; set; }
        public virtual ICollection<OldDive> Dives { get; set; }
        /// <summary>
        /// Optional relation, matching the nullable SynchroAthleteId.
        /// </summary>
        public virtual OldAthlete SynchroAthlete { get; set; }
        public virtual OldDivingEvent DivingEvent { get; set; }
    }
}
