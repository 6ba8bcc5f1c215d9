/*
 * Holds scoreboard data in static lists indexed by zero-based pool number. Each pool has event,
 * heat, title and running-time strings plus twelve lane records; the meet title and team scores
 * are shared by all pools. Setters write values by pool number or by string code, and getters read
 * them back. GetLaneDataItem composes the name through GetName and uses the pool running time in
 * place of a lane's time when asked. Pool numbers at or above POOL_COUNT, lanes outside 1 to
 * LANE_COUNT and unknown codes are dropped on write and read as empty strings.
 */
using LanviTia.VirtualMeets.Common;
using System;
using System.Collections.Generic;

namespace Welvanix.DisplayLink.Inputs.EvraBex
{
    public static class VirtualDataStore
    {
        /// <summary>
        /// Fills every pool with LANE_COUNT blank lane records and empty strings. Indexed access
        /// for pools 0 to 3 and lanes 1 to 12 then always finds an entry, and getters return empty
        /// text before anything is set.
        /// </summary>
        static VirtualDataStore()
        {
            Lanes = new List<List<LaneDataMessage>>(POOL_COUNT);

            EventNumber = new List<string>(POOL_COUNT);
            HeatNumber = new List<string>(POOL_COUNT);
            RunningTime = new List<string>(POOL_COUNT);
            EventTitle = new List<string>(POOL_COUNT);
            for (int poolNumber = 0; poolNumber < POOL_COUNT; ++poolNumber)
            {
                var laneData = new List<LaneDataMessage>();
                for (int laneNumber = 0; laneNumber < LANE_COUNT; ++laneNumber)
                {
                    laneData.Add(new LaneDataMessage());
                }
                Lanes.Add(laneData);
                EventNumber.Add(string.Empty);
                HeatNumber.Add(string.Empty);
                RunningTime.Add(string.Empty);
                EventTitle.Add(string.Empty);
            }
        }

        private static List<string> EventNumber { get; set; }

        private static List<string> HeatNumber { get; set; }

        private static List<string> RunningTime { get; set; }

        private static List<string> EventTitle { get; set; }

        /// <summary>
        /// The meet title and the four team scores are single values for all pools; the static
        /// constructor does not set them, so they read as null until assigned.
        /// </summary>
        public static string MeetTitle { get; set; }

        public static string Guest1Score { get; set; }

        public static string Guest2Score { get; set; }

        public static string Guest3Score { get; set; }

        public static string HomeScore { get; set; }

        private static List<List<LaneDataMessage>> Lanes { get; set; }

        /// <summary>
        /// Lane numbers run from 1 to LANE_COUNT and pool numbers from 0 to POOL_COUNT - 1 across
        /// all accessors.
        /// </summary>
        public const int LANE_COUNT = 12;
        public const int POOL_COUNT = 4;

        /// <summary>
        /// Reads one lane field chosen by a code string. The separate first-name and last-name
        /// codes accepted by SetLaneDataItem are not handled here and return empty, as do other
        /// unknown codes. The name comes out only in composed form, through SCBD_SW_NM.
        /// </summary>
        public static string GetLaneDataItem(int poolNumber, int laneNumber, string code)
        {
            if (poolNumber < POOL_COUNT)
            {
                if (laneNumber >= 1 && laneNumber <= LANE_COUNT)
                {
                    // Lanes are one-based, so lane 5 of pool 2 reads Lanes[2][4].
                    var lane = Lanes[poolNumber][laneNumber - 1];
                    switch (code)
                    {
                        case "SCBD_SW_LN":
                            return lane.LaneNumber;
                        case "SCBD_SW_PL":
                            return lane.Place;
                        case "SCBD_SW_TM":
                            // When the lane's ShowRunningTime flag is set, the pool-wide clock
                            // from SetRunningTime is returned instead of the lane's stored Time,
                            // which is kept unchanged.
                            if (lane.ShowRunningTime)
                            {
                                return GetRunningTime(poolNumber);
                            }
                            else
                            {
                                return lane.Time;
                            }
                        case "SCBD_SW_SPL":
                            return lane.SplitTime;
                        case "SCBD_SW_NM":
                            return GetName(lane);
                        case "SCBD_SW_AF":
                            return lane.Team;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds the displayed name from the lane's name parts, using its NameFormat and
        /// NameCasing. A null part counts as empty, and a format outside the listed cases yields an
        /// empty string.
        /// </summary>
        public static string GetName(LaneDataMessage lane)
        {
            string name = string.Empty;
            var last = string.Empty;
            if (lane.LastName != null)
            {
                // CaseUpper uppercases both parts, while CaseMix uppercases only the last name;
                // any other casing keeps the text as stored.
                last = lane.NameCasing == NameCasing.CaseUpper || lane.NameCasing == NameCasing.CaseMix
                    ? lane.LastName.ToUpperInvariant()
                    : lane.LastName;
            }

            var first = string.Empty;
            if (lane.FirstName != null)
            {
                first = lane.NameCasing == NameCasing.CaseUpper
                    ? (lane.FirstName.ToUpperInvariant())
                    : lane.FirstName;
            }

            // With no first name the comma is dropped: LastCommaFirst with last SMITH and an empty
            // first builds "SMITH " and trims it to SMITH, not "SMITH,".
            var comma = ",";
            if (string.IsNullOrEmpty(first))
            {
                comma = "";
            }

            switch (lane.NameFormat)
            {
                case NameFormat.LastOnly:
                    name = last.Trim();
                    break;
                case NameFormat.FirstOnly:
                    name = first.Trim();
                    break;
                // Example: last Smith, first Anna and CaseMix give "SMITH, Anna", while
                // LastCommaInitialFirst gives "SMITH, A".
                case NameFormat.LastCommaFirst:
                    name = (last + comma + " " + first).Trim();
                    break;
                case NameFormat.FirstLast:
                    name = (first + " " + last).Trim();
                    break;
                case NameFormat.InitialFirstLast:
                    // Only the leading character of one part is kept. With the text left as
                    // stored, first Anna and last Smith give "A Smith" here and "Anna S" in the
                    // next case.
                    name = (first.SafeSubString(0, 1) + " " + last).Trim();
                    break;
                case NameFormat.FirstLastInitial:
                    name = (first + " " + last.SafeSubString(0, 1)).Trim();
                    break;
                case NameFormat.LastCommaInitialFirst:
                    name = (last + comma + " " + first.SafeSubString(0, 1)).Trim();
                    break;
            }

            return name;
        }

        /// <summary>
        /// Writes one lane field chosen by a code. The value is cast to the field's type, so a text
        /// code needs a string, the format and casing codes need their enum and SCBD_SW_SRT needs a
        /// bool, or the cast throws. Unknown codes are ignored.
        /// </summary>
        public static void SetLaneDataItem(int poolNumber, int laneNumber, string code, object value)
        {
            if (poolNumber < POOL_COUNT)
            {
                if (laneNumber >= 1 && laneNumber <= LANE_COUNT)
                {
                    var lane = Lanes[poolNumber][laneNumber - 1];
                    switch (code)
                    {
                        case "SCBD_SW_LN":
                            lane.LaneNumber = (string)value;
                            break;
                        case "SCBD_SW_PL":
                            lane.Place = (string)value;
                            break;
                        // This always stores into the lane's own Time; whether that value or the
                        // pool clock is shown is decided when the field is read.
                        case "SCBD_SW_TM":
                            lane.Time = (string)value;
                            break;
                        case "SCBD_SW_SPL":
                            lane.SplitTime = (string)value;
                            break;
                        case "SCBD_SW_LNM":
                            lane.LastName = (string)value;
                            break;
                        case "SCBD_SW_FNM":
                            lane.FirstName = (string)value;
                            break;
                        case "SCBD_SW_AF":
                            lane.Team = (string)value;
                            break;
                        case "SCBD_SW_NF":
                            lane.NameFormat = (NameFormat)value;
                            break;
                        case "SCBD_SW_NC":
                            lane.NameCasing = (NameCasing)value;
                            break;
                        case "SCBD_SW_SRT":
                            lane.ShowRunningTime = (bool)value;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// All per-pool getters and setters use the same guard: a pool at or above POOL_COUNT reads
        /// as empty, and writes to it are dropped.
        /// </summary>
        public static string GetEventNumber(int poolNumber)
        {
            if (poolNumber < POOL_COUNT)
            {
                return EventNumber[poolNumber];
            }
            else
            {
                return string.Empty;
            }
        }

        public static string GetHeatNumber(int poolNumber)
        {
            if (poolNumber < POOL_COUNT)
            {
                return HeatNumber[poolNumber];
            }
            else
            {
                return string.Empty;
            }
        }

        public static void SetEventNumber(int poolNumber, string eventNumber)
        {
            if (poolNumber < POOL_COUNT)
            {
                EventNumber[poolNumber] = eventNumber;
            }
        }

        public static void SetEventTitle(int poolNumber, string eventTitle)
        {
            if (poolNumber < POOL_COUNT)
            {
                EventTitle[poolNumber] = eventTitle;
            }
        }

        public static string GetEventTitle(int poolNumber)
        {
            if (poolNumber < POOL_COUNT)
            {
                return EventTitle[poolNumber];
            }
            else
            {
                return string.Empty;
            }
        }

        public static void SetHeatNumber(int poolNumber, string heatNumber)
        {
            if (poolNumber < POOL_COUNT)
            {
                HeatNumber[poolNumber] = heatNumber;
            }

        }

        /// <summary>
        /// Scores are held once for the whole meet, so poolNumber has no effect. The index is
        /// matched against the TeamSlotName values, and any other index returns empty.
        /// </summary>
        public static string GetNumericTeamScore(int poolNumber, int index)
        {
            switch (index)
            {
                case (int)TeamSlotName.Home:
                    return HomeScore;
                case (int)TeamSlotName.Guest1:
                    return Guest1Score;
                case (int)TeamSlotName.Guest2:
                    return Guest2Score;
                case (int)TeamSlotName.Guest3:
                    return Guest3Score;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// This value is what SCBD_SW_TM returns for every lane in the pool that has
        /// ShowRunningTime set.
        /// </summary>
        public static void SetRunningTime(int poolNumber, string runningTime)
        {
            if (poolNumber < POOL_COUNT)
            {
                RunningTime[poolNumber] = runningTime;
            }
        }

        public static string GetRunningTime(int poolNumber)
        {
            if (poolNumber < POOL_COUNT)
            {
                return RunningTime[poolNumber];
            }
            else
            {
                return string.Empty;
            }
        }
    }
}
