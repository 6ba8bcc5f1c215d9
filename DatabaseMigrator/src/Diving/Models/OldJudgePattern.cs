/*
 * Row shape of a judging layout: judge count, scores cast out and each seat's type. Each pattern
 * belongs one-to-one to an event.
 */
using System.Collections.Generic;

namespace DatabaseMigrator.Diving.Models
{
    public class OldJudgePattern
    {
        public int NumberOfJudges { get; set; }
        public int NumberOfScoresCastOut { get; set; }
        public bool IsSynchro { get; set; }
        public int Id { get; set; }

        public virtual OldDivingEvent DivingEvent { get; set; }
        public virtual ICollection<OldJudgeNumberAndType> JudgeNumberAndTypes { get; set; }
    }
}
