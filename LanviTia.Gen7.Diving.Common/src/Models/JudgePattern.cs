using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LanviTia.Gen7.Diving.Common.BaseClasses;
using LanviTia.Gen7.Diving.Common.Enums;

namespace LanviTia.Gen7.Diving.Common.Models
{
    /// <summary>
    /// Size of an event's panel, how many awards are cast out at each end, and each position's
    /// role.
    /// </summary>
    public class JudgePattern : ModelBase
    {
        /// <summary>Every dive carries this many award slots, whatever the panel size.</summary>
        public const int MaxJudges = 11;

        private bool _isSynchro;
        private ObservableCollection<JudgeNumberAndType> _judgeTypes;
        private int _numberOfJudges;
        private int _numberOfScoresCastOut;

        public bool IsSynchro
        {
            get => _isSynchro;
            set => SetProperty(ref _isSynchro, value);
        }

        public ObservableCollection<JudgeNumberAndType> JudgeTypes
        {
            get => _judgeTypes ??= new ObservableCollection<JudgeNumberAndType>();
            set => SetProperty(ref _judgeTypes, value);
        }

        public int NumberOfJudges
        {
            get => _numberOfJudges;
            set => SetProperty(ref _numberOfJudges, value);
        }

        /// <summary>
        /// How many of the highest and, as many, of the lowest awards are dropped: 1 drops one high
        /// and one low (OneHighOneLow), 2 two of each, 3 three of each. In a synchro panel they
        /// are shared out over its judge groups.
        /// </summary>
        public int NumberOfScoresCastOut
        {
            get => _numberOfScoresCastOut;
            set => SetProperty(ref _numberOfScoresCastOut, value);
        }

        /// <summary>
        /// The default panel: five judges, one high and one low award cast out, individual.
        /// </summary>
        public void Initialize()
        {
            NumberOfJudges = 5;
            NumberOfScoresCastOut = 1;
            SetJudgeTypes(IsSynchro);
        }

        /// <summary>
        /// Gives every position 1 to 11 its role. Individual panels have no roles (None). A
        /// synchro panel has execution judges first and five synchronization judges last: with 11
        /// judges 1-3 and 4-6 judge one diver each and 7-11 the synchronization; with 9 judges 1-4
        /// judge execution and 5-9 synchronization. Smaller synchro panels split as
        /// (n - n/2 execution, n/2 synchronization).
        /// </summary>
        public void SetJudgeTypes(bool isSynchro)
        {
            IsSynchro = isSynchro;
            var executionCount = ExecutionJudgeCount;
            for (var number = 1; number <= MaxJudges; number++)
            {
                var type = !isSynchro || number > NumberOfJudges
                    ? JudgeType.None
                    : number <= executionCount ? JudgeType.Execution : JudgeType.Synchronization;
                var entry = JudgeTypes.FirstOrDefault(j => j.Number == number);
                if (entry == null)
                {
                    JudgeTypes.Add(new JudgeNumberAndType { Number = number, JudgeType = type, JudgePattern = this });
                }
                else
                {
                    entry.JudgeType = type;
                }
            }
        }

        public JudgeType GetJudgeType(int judgeNumber) =>
            JudgeTypes.FirstOrDefault(j => j.Number == judgeNumber)?.JudgeType ?? JudgeType.None;

        /// <summary>
        /// Number of execution judges of a synchro panel.
        /// </summary>
        public int ExecutionJudgeCount => NumberOfJudges >= 9 ? NumberOfJudges - 5 : NumberOfJudges - NumberOfJudges / 2;

        /// <summary>
        /// The judge numbers whose awards are cast out and counted together: the whole panel for
        /// individual events; for synchro each diver's execution judges (11 judges: 1-3 and 4-6;
        /// otherwise all execution judges) and the synchronization judges.
        /// </summary>
        public IList<IList<int>> GetScoringGroups()
        {
            var all = Enumerable.Range(1, NumberOfJudges).ToList();
            if (!IsSynchro)
            {
                return new List<IList<int>> { all };
            }

            var execution = all.Where(n => n <= ExecutionJudgeCount).ToList();
            var synchronization = all.Where(n => n > ExecutionJudgeCount).ToList();
            var groups = new List<IList<int>>();
            if (NumberOfJudges == 11)
            {
                groups.Add(execution.Take(3).ToList());
                groups.Add(execution.Skip(3).ToList());
            }
            else
            {
                groups.Add(execution);
            }
            groups.Add(synchronization);
            return groups;
        }
    }
}
