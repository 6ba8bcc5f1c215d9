/*
 * Builds randomized lanes for fake swim data. Each lane gets an athlete or a four-swimmer relay,
 * cumulative split times, relay exchange times, backup button times and a start reaction. The
 * static constructor parses the embedded splitsData table into SplitsScy before any member is
 * used. GetLane looks up the event's reference splits through GetSplitsForEvent and chooses
 * far-end or north-only timing. It jitters each reference time with GetRandomTimeSpan and marks
 * relay exchanges at the positions RelayExchangeLengths returns. All randomness comes from one
 * shared Random instance.
 */
using LanviTia.CommonData.Enums;
using LanviTia.CommonData.Helpers;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanviTia.Gen7.Swimming.FakeData {
	public static class SplitTimesGenerator {
		#region Fields

		private static readonly Random Random = new Random();

		/// <summary>
		/// Maps each table event to its reference cumulative times and a flag that is true when the
		/// row's fourth cell is "B"; GetLane treats that flag as the event having far-end splits.
		/// </summary>
		internal static readonly Dictionary<SplitEvent, Tuple<IList<TimeSpan>, bool>> SplitsScy = new Dictionary<SplitEvent, Tuple<IList<TimeSpan>, bool>>();

		/// <summary>
		/// Each row holds gender, distance (an R suffix marks a relay), stroke=semicolon-separated
		/// cumulative times, then B or N.
		/// </summary>
		private static readonly string splitsData =
			@"
Mens,50,Freestyle=9.25;18.75,B
Mens,100,Freestyle=9.59;19.94;30.69;41.70,B
Mens,200,Freestyle=21.15;44.10;1:07.54;1:31.96,N
Mens,500,Freestyle=22.58;47.49;1:12.59;1:37.88;2:03.55;2:29.08;2:54.32;3:19.74;3:45.11;4:10.02,N
Mens,1650,Freestyle=24.63;51.61;1:18.62;1:45.38;2:12.28;2:39.22;3:05.65;3:32.37;3:58.72;4:25.40;4:52.07;5:18.80;5:45.28;6:11.65;6:38.27;7:04.82;7:31.26;7:57.67;8:24.17;8:50.71;9:16.92;9:43.52;10:09.74;10:35.95;11:01.85;11:28.14;11:54.41;12:20.60;12:46.88;13:13.08;13:39.16;14:04.55;14:29.27,N
Mens,100,Backstroke=10.86;22.27;33.51;45.08,B
Mens,200,Backstroke=23.60;48.81;1:14.51;1:39.16,N
Mens,100,Breaststroke=10.66;23.95;37.06;50.55,B
Mens,200,Breaststroke=24.47;52.05;1:20.50;1:48.66,N
Mens,100,Butterfly=9.68;21.17;32.82;44.87,B,N
Mens,200,Butterfly=22.65;47.28;1:12.75;1:39.33,N
Mens,200,Medley=21.79;46.95;1:16.09;1:40.58,N
Mens,400,Medley=23.56;50.04;1:17.50;1:44.16;2:13.63;2:43.57;3:09.34;3:34.50,N
Mens,200R,Medley=10.39;20.90;31.26;44.19;53.32;1:04.18;1:12.98;1:22.83,B
Mens,400R,Medley=21.61;44.91;1:08.20;1:35.37;1:56.24;2:20.80;2:40.68;3:02.66,N
Mens,200R,Freestyle=9.33;19.23;28.05;37.98;46.92;56.79;1:05.50;1:15.27,B
Mens,400R,Freestyle=20.60;42.06;1:01.93;1:24.08;1:44.66;2:06.85;2:26.56;2:48.33,N
Mens,800R,Freestyle=21.54;44.83;1:09.02;1:32.84;1:54.64;2:18.70;2:42.94;3:07.16;3:28.14;3:51.55;4:15.66;4:40.41;5:01.35;5:24.68;5:48.53;6:13.09,N";

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Static field initializers run before this body, so splitsData is already set when the
		/// table is parsed.
		/// </summary>
		static SplitTimesGenerator() {
			ReadSplitsFile();
		}

		#endregion Constructors

		#region Methods

		public static Lane GetLane(int distance, Stroke stroke, Gender gender, bool isRelay, int poolLength, bool needsFarEnd, IEnumerable<Athlete> athletes, bool includeSplits, bool turnOffSomeLanes) {
			switch (poolLength) {
				case 25:
				case 50:
					// A distance that does not fill whole lengths, such as 75 in a 50 pool,
					// produces no lane.
					if (distance % poolLength != 0) {
						return null;
					}

					Lane lane = new Lane {IsActive = true};
					if (isRelay) {
						// Materializes the athletes once so the four random picks below filter the
						// same sequence.
						var athletesList = (athletes as IList<Athlete>) ?? athletes.ToList();
						Athlete firstAthlete = athletesList.RandomElement(a => a.Gender == GenderChanger.ToOlder(gender), Random);
						lane.RelayAthletes.Add(new RelayAthlete {Athlete = firstAthlete, ExchangePosition = 0});
						for (int i = 1; i <= 3; i++) {
							// Teammates must share the first athlete's team and have a
							// FormattedName not already in the lane, giving four distinct swimmers
							// at exchange positions 0 to 3.
							Athlete nextAthlete = athletesList.RandomElement(a => a.Gender == GenderChanger.ToOlder(gender) && a.Team == firstAthlete.Team && !lane.RelayAthletes.Select(r => r.Athlete.FormattedName).Contains(a.FormattedName), Random);
							lane.RelayAthletes.Add(new RelayAthlete {Athlete = nextAthlete, ExchangePosition = i});
						}
					} else if (athletes != null) {
						lane.Athlete = athletes.RandomElement(a => a.Gender == GenderChanger.ToOlder(gender), Random);
					}

					if (includeSplits) {
						// Each length gets one split, so 100 in a 25 pool gives 4.
						int splitsCount = distance / poolLength;
						IList<TimeSpan> splitsForEvent = GetSplitsForEvent(gender, distance, stroke, isRelay, out var splitsFarEnd);
						// An event absent from the table gets no splits.
						if (splitsForEvent == null) {
							splitsCount = 0;
						}

						// Without far-end timing only every second length is timed, so 4 lengths
						// become 2 splits; odd counts round down.
						if (!needsFarEnd || !splitsFarEnd) {
							splitsCount = splitsCount / 2;
						}

						IList<int> exchangeLengths = RelayExchangeLengths(distance, poolLength, needsFarEnd && splitsFarEnd);
						if (needsFarEnd && splitsFarEnd) {
							SplitTime previousSplit = null;
							for (int splitIndex = 0; splitIndex < splitsCount; splitIndex++) {
								// In far-end mode split n covers length n and uses table entry n
								// within about ±2 s. Odd lengths end South and even ones North.
								var split = new SplitTime {Length = splitIndex + 1, PadTime = GetRandomTimeSpan(splitsForEvent[splitIndex], 2000, 0)};
								split.OriginalPadTime = split.PadTime;
								split.Lane = lane;
								split.End = (splitIndex + 1) % 2 == 0 ? TimingEventEnd.North : TimingEventEnd.South;
								lane.SplitTimes.Add(split);
								if (previousSplit != null) {
									split.PreviousSplit = previousSplit;
									split.SubtractiveTime = split.PadTime - previousSplit.PadTime;
								}

								previousSplit = split;
								// The final split never gets an exchange. For example, a 200 relay
								// in a 25 pool has 8 laps, so exchanges fall after lengths 2, 4
								// and 6.
								if (isRelay && (splitIndex != splitsCount - 1) && exchangeLengths.Contains(splitIndex + 1)) {
									TimeSpan relayTime = TimeSpan.FromMilliseconds(Random.Next(-1000, 10000));
									// Values above 300 ms drop by 300 until they are at most 300,
									// so 4550 becomes 50; exchange times therefore land between
									// -1000 and 300 ms.
									while (relayTime.TotalMilliseconds > 300) {
										relayTime = new TimeSpan(0, 0, 0, 0, (int) relayTime.TotalMilliseconds - 300);
									}

									split.RelayTime = relayTime;
									split.OriginalRelayTime = relayTime;
								}
							}
						} else {
							SplitTime split1 = null;
							for (int splitIndex = 0; splitIndex < splitsCount; splitIndex++) {
								// In north-only mode split n covers length 2n. With far-end table
								// data it takes every second entry (indices 1, 3, ...), otherwise
								// entry n.
								var split = new SplitTime {Length = (splitIndex + 1) * 2, PadTime = GetRandomTimeSpan(splitsForEvent[splitsFarEnd ? splitIndex * 2 + 1 : splitIndex], 2000, 0)};
								split.OriginalPadTime = split.PadTime;
								split.Lane = lane;
								split.End = TimingEventEnd.North;
								lane.SplitTimes.Add(split);
								if (split1 != null) {
									split.PreviousSplit = split1;
									split.SubtractiveTime = split.PadTime - split1.PadTime;
								}

								split1 = split;
								// Here splitIndex+1 counts north-end splits. With 8 laps the
								// exchanges fall after splits 1, 2 and 3, which are lengths 2, 4
								// and 6.
								if (isRelay && (splitIndex != splitsCount - 1) && exchangeLengths.Contains(splitIndex + 1)) {
									TimeSpan relayTime = TimeSpan.FromMilliseconds(Random.Next(-1000, 10000));
									while (relayTime.TotalMilliseconds > 300) {
										relayTime = new TimeSpan(0, 0, 0, 0, (int) relayTime.TotalMilliseconds - 300);
									}

									split.RelayTime = relayTime;
									split.OriginalRelayTime = relayTime;
								}
							}
						}

						// When requested, about one lane in 20 is turned off; it keeps its splits
						// but gets no finish, backup or reaction times.
						lane.IsTurnedOff = turnOffSomeLanes && Random.Next(20) == 0;
						if (!lane.IsTurnedOff) {
							// The finish is the last split's pad time, or null with no splits, in
							// which case the backups below start from a zero TimeSpan.
							lane.OriginalOfficialFinishTime = lane.OfficialFinishTime = lane.SplitTimes.LastOrDefault()?.PadTime;
							TimeSpan officialFinishTime = lane.SplitTimes.LastOrDefault()?.PadTime ?? default;
							// Each backup differs from the finish independently by -300 to +299
							// ms, and the reaction is drawn the same way around 750 ms with a
							// margin of 150.
							lane.OriginalBackupATime = lane.BackupATime = GetRandomTimeSpan(officialFinishTime, 300, 0);
							lane.OriginalBackupBTime = lane.BackupBTime = GetRandomTimeSpan(officialFinishTime, 300, 0);
							lane.OriginalBackupCTime = lane.BackupCTime = GetRandomTimeSpan(officialFinishTime, 300, 0);
							lane.OriginalStartReaction = lane.StartReaction = GetRandomTimeSpan(TimeSpan.FromMilliseconds(750), 150, 0);
							lane.CalculatedBackupTime = lane.CalculateButtonTime(null, TimingResolution.Hundredths);
						}
					}

					return lane;
				default:
					return null;
			}
		}

		private static TimeSpan GetRandomTimeSpan(TimeSpan baseTimeSpan, int marginOfError, int offset) {
			// Truncates the base to whole milliseconds, then adds offset and Random.Next(-margin,
			// margin), whose upper bound is exclusive, so a margin of 2000 adds -2000 to 1999 ms.
			return TimeSpan.FromMilliseconds((int) (Math.Floor(baseTimeSpan.TotalMilliseconds) + offset + Random.Next(-marginOfError, marginOfError)));
		}

		/// <summary>
		/// Tries the exact event first, then the gender from GenderChanger.SwitchGender, then the
		/// one from SwitchGeneration. The first hit supplies the times and far-end flag; with no
		/// hit it returns null and sets hasFarEnd to false.
		/// </summary>
		internal static IList<TimeSpan> GetSplitsForEvent(Gender gender, int distance, Stroke stroke, bool isRelay, out bool hasFarEnd) {
			if (SplitsScy.ContainsKey(new SplitEvent(gender, distance, stroke, isRelay))) {
				var value = SplitsScy[new SplitEvent(gender, distance, stroke, isRelay)];
				hasFarEnd = value.Item2;
				return value.Item1;
			}

			if (SplitsScy.ContainsKey(new SplitEvent(GenderChanger.SwitchGender(gender), distance, stroke, isRelay))) {
				var value = SplitsScy[new SplitEvent(GenderChanger.SwitchGender(gender), distance, stroke, isRelay)];
				hasFarEnd = value.Item2;
				return value.Item1;
			}

			if (SplitsScy.ContainsKey(new SplitEvent(GenderChanger.SwitchGeneration(gender), distance, stroke, isRelay))) {
				var value = SplitsScy[new SplitEvent(GenderChanger.SwitchGeneration(gender), distance, stroke, isRelay)];
				hasFarEnd = value.Item2;
				return value.Item1;
			}

			hasFarEnd = false;
			return null;
		}

		private static void ReadSplitsFile() {
			SplitsScy.Clear();
			foreach (string line in splitsData.Split(new[] {Environment.NewLine}, StringSplitOptions.None)) {
				// Skips blank lines, including the empty one right after the opening quote.
				if (string.IsNullOrEmpty(line.Trim())) {
					continue;
				}

				string[] cells = line.Split(',');
				string[] splitsArray = cells[2].Split('=');
				bool isRelay = cells[1].Contains("R");
				cells[1] = cells[1].Replace("R", "");
				// Parse results are ignored, so a cell that fails to parse leaves the type's
				// default value in the key.
				Enum.TryParse(cells[0], true, out Gender gender);
				int.TryParse(cells[1], out int distance);
				Enum.TryParse(splitsArray[0], true, out Stroke stroke);

				var info = new SplitEvent(gender, distance, stroke, isRelay);
				var splits = new List<TimeSpan>();
				foreach (string splitString in splitsArray[1].Split(';')) {
					TimeSpanFormatter.StringToTimeSpan(splitString, null, out TimeSpan splitTimeSpan);
					splits.Add(splitTimeSpan);
				}

				// Dictionary.Add throws when two rows give the same key. Only an exact "B" in the
				// fourth cell sets the flag, and cells after it are not read.
				SplitsScy.Add(info, new Tuple<IList<TimeSpan>, bool>(splits, cells[3] == "B"));
			}
		}

		/// <summary>
		/// Returns three exchange positions at quarter intervals. Far-end splits count single
		/// lengths, so laps are divided by 4; north-only splits each cover two lengths, so laps are
		/// divided by 8. For 400 in a 25 pool, 16 laps give 4, 8, 12 or 2, 4, 6.
		/// </summary>
		private static IList<int> RelayExchangeLengths(int distance, int poolLength, bool hasFarEnd) {
			int totalLaps = distance / poolLength;
			var toReturn = new List<int>(3);
			int firstExchange = totalLaps / (hasFarEnd ? 4 : 8);
			for (int i = 1; i <= 3; i++) {
				toReturn.Add(i * firstExchange);
			}

			return toReturn;
		}

		#endregion Methods
	}
}
