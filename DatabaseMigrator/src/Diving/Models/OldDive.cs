/*
 * Row shape of one dive within a diver's entry, with its difficulty, score and status.
 * OldDivingContext requires its diver through DiverId and deletes its judges' awards along with
 * it.
 */
using System;
using System.Collections.Generic;
using LanviTia.Gen7.Diving.Common.Enums;

namespace DatabaseMigrator.Diving.Models
{
    public class OldDive
    {
        public int DivingEventId { get; set; }
        public int DiverId { get; set; }
        public decimal? DegreeOfDifficulty { get; set; }
        public string DiveNumber { get; set; }
        public string DiveNumberB { get; set; }
        public DiveStatus DiveStatus { get; set; }
        public int Order { get; set; }
        public decimal? Score { get; set; }
        public TimeSpan TimeToComplete { get; set; }
        public TowerLevel TowerLevel { get; set; }
        public double? SubTotal { get; set; }
        public int Id { get; set; }

        /// <summary>
        /// Cascade delete from OldDivingContext removes these awards when the dive row is deleted.
        /// </summary>
        public virtual ICollection<OldJudgesAward> JudgesAwards { get; set; }
        public virtual OldDiver Diver { get; set; }
    }
}
