/*
 * Row shape of one event in a legacy meet: its format, age range, order and judging setup.
 * OldDivingContext ties it to its meet, a one-to-one judge pattern, its panel of judges, a referee
 * and an assistant referee, and its divers. Deleting an event cascades to its judges and divers.
 */
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace DatabaseMigrator.Diving.Models
{
    public class OldDivingEvent
    {
        public DivingEventStatus DivingEventStatus { get; set; }
        public int DivingMeetId { get; set; }
        public int JudgePatternId { get; set; }
        /// <summary>
        /// RefereeId and AsstRefereeId point into the same judge table as Judges, through separate
        /// relations with no inverse navigation.
        /// </summary>
        public int RefereeId { get; set; }
        public int AsstRefereeId { get; set; }
        public string CustomAgeGroupString { get; set; }
        public DiverOrder DiverOrder { get; set; }
        public bool DiverOrderSet { get; set; }
        public DivingBoard DivingBoard { get; set; }
        public Gender EventGender { get; set; }
        public int? EventNumber { get; set; }
        public EventRound EventRound { get; set; }
        public bool FromMeetManagement { get; set; }
        public bool IsSynchro { get; set; }
        public int? LowerAge { get; set; }
        public int NumberOfRounds { get; set; }
        /// <summary>
        /// Stored in the StartTime column; StartTime below returns null when this is null.
        /// </summary>
        public long? StartTimeTicks { get; set; }
        [NotMapped]
        public DateTime? StartTime
        {
            get
            {
                if (StartTimeTicks == null)
                    return null;
                return new DateTime(StartTimeTicks.Value);
            }
        }
        public string Tag { get; set; }
        public int? UpperAge { get; set; }
        public int Id { get; set; }

        public virtual ICollection<OldDiver> Divers { get; set; }
        public virtual ICollection<OldJudge> Judges { get; set; }
        public virtual OldDivingMeet DivingMeet { get; set; }
        /// <summary>
        /// The foreign key sits on this event, so deleting the pattern deletes the event.
        /// </summary>
        public virtual OldJudgePattern JudgePattern { get; set; }

        public virtual OldJudge AsstReferee { get; set; }
        public virtual OldJudge Referee { get; set; }
    }
}
