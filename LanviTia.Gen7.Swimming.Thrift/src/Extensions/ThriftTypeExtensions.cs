/*
 * Converts the swimming system's domain objects (meets, sessions, events, heats, lanes, splits,
 * settings, device nodes, course data and pace clock workouts) to their Thrift wire types and
 * back, as extension methods on one static class. The wire types hold no nulls for scalar values,
 * so a missing value travels as a sentinel: int.MinValue, long.MinValue, double.MinValue, -1 or
 * 255. The FromThrift side turns those sentinels back into null. When a FromThrift method rebuilds
 * a tree, it creates the parent first and passes it to each child converter, so every child gets a
 * back-reference (meet, session, event, heat, lane, relay athlete). The ToThrift side drops those
 * object links and keeps only the id properties the wire type has. Only the two athlete converters
 * accept a null source; every other method reads its input at once.
 */
using System;
using System.Linq;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.SemVer;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.Thrift.Types;

namespace LanviTia.Gen7.Swimming.Thrift.Extensions
{
	/// <summary>
	/// Keeps no state of its own. Each method reads only its arguments (and ScoreboardDefaults, in
	/// the two scoreboard mapping converters) and returns a newly built object, so methods may be
	/// called in any order.
	/// </summary>
	public static class ThriftTypeExtensions
	{
		#region FromThrift Method

		/// <summary>
		/// The wire athlete carries only TeamId. The team object comes from the caller:
		/// FromThriftTeam passes the team it is building, so athlete.Team and that team's Athletes
		/// list point at each other.
		/// </summary>
		public static Athlete FromThriftAthlete(this ThriftAthlete athlete, Team team)
		{
			// A null entry in a wire athletes list becomes a null entry in the rebuilt list
			// instead of throwing.
			if (athlete == null)
			{
				return null;
			}
			
			return new Athlete
			{
				Id                      = athlete.Id,
				FamilyName              = athlete.FamilyName,
				GivenName               = athlete.GivenName,
				UseEastAsianNameOrder   = athlete.UseEastAsianNameOrder,
				AthleteStatus           = athlete.AthleteStatus,
				Gender                  = athlete.Gender,
				Team                    = team,
				TeamId                  = athlete.TeamId
			};
		}

		/// <summary>
		/// There is no null guard here, so a null input throws. ToThriftCourseStatus sends a null
		/// ConfigId as 0, so after a round trip such a status arrives with ConfigId 0, not null.
		/// </summary>
		public static CourseStatus FromThriftCourseStatus(this ThriftCourseStatus thriftStatus)
		{
			return new CourseStatus
			{
				CourseId    = thriftStatus.CourseId,
				ConfigId    = thriftStatus.ConfigId,
				IsActive    = thriftStatus.IsActive,
				IsConnected = thriftStatus.IsConnected
			};
		}

		/// <summary>
		/// Picks the concrete node class from the wire flags, fills in the fields that class
		/// carries, and then sets the four fields common to all nodes after the branch. The wire
		/// flags are set by ToThriftDeviceNode using `is` tests.
		/// </summary>
		public static Gen7DeviceNode FromThriftDeviceNode(this ThriftGen7DeviceNode thriftNode)
		{
			Gen7DeviceNode devNode;

			// The flags are tested in the order harness, connect, serial. A node with more than
			// one flag set takes the first matching branch, so the harness check must stay ahead
			// of the others.
			if (thriftNode.IsHarness)
			{
				// Address and product type go into the constructor, and the initializer then sets
				// Address again from the same wire value. The harness-only properties are assigned
				// after the initializer through a cast, because devNode is typed as the base
				// class.
				devNode = new Gen7DeviceNodeSerialHarness((byte) thriftNode.Address, (ProductTypeGen7)((ushort)thriftNode.ProductType))
				          {
					          // A CourseOwner of -1 means no owner. ToThriftDeviceNode writes a
					          // null owner as (sbyte)255, which is -1, so null survives the round
					          // trip: null → 255 → -1 → null. The wire LaneNumber is not read for
					          // harness nodes.
					          Address   = (byte) thriftNode.Address,
					          Bus       = (byte) thriftNode.Bus,
				              CourseOwner = thriftNode.CourseOwner != -1 ? (byte?)thriftNode.CourseOwner : null,
					          End       = thriftNode.HarnessEnd,
				          };
				((Gen7DeviceNodeSerialHarness) devNode).LaneCount = thriftNode.HarnessLaneCount;
				((Gen7DeviceNodeSerialHarness) devNode).HasStart  = thriftNode.HarnessHasStart;
				((Gen7DeviceNodeSerialHarness) devNode).IsBackup  = thriftNode.HarnessIsBackup;
			}
			else if (thriftNode.IsConnect)
			{
				// Connect nodes take address, bus, owner and end like harnesses, plus
				// IsPlugConnected. The wire ConnectedNodes address list is not read back here.
				devNode = new Gen7DeviceNodeSerialConnect
						  {
							  Address   = (byte) thriftNode.Address,
							  Bus       = (byte) thriftNode.Bus,
							  CourseOwner = thriftNode.CourseOwner != -1 ? (byte?)thriftNode.CourseOwner : null,
							  End       = thriftNode.HarnessEnd,
						  };
				((Gen7DeviceNodeSerialConnect) devNode).IsPlugConnected = thriftNode.IsPlugConnected;
			}
			else if (thriftNode.IsSerial)
			{
				// Only this branch reads LaneNumber, PcbVersion and HardwareBuildVersion. A lane
				// number of -1 becomes null, matching the `?? -1` in ToThriftDeviceNode. In the
				// fallback branch below, the wire address, bus and owner are ignored.
				devNode = new Gen7DeviceNodeSerial
						  {
							  Address   = (byte) thriftNode.Address,
							  Bus       = (byte) thriftNode.Bus,
						      CourseOwner = thriftNode.CourseOwner != -1 ? (byte?)thriftNode.CourseOwner : null,
						      LaneNumber = thriftNode.LaneNumber != -1 ? thriftNode.LaneNumber : (int?)null,
							  End       = thriftNode.HarnessEnd,
							  PCBVersion = thriftNode.PcbVersion,
							  HardwareBuildVersion = thriftNode.HardwareBuildVersion
						  };
			}
			else
			{
				//	Catch all catch all catch all everything else just default to the most basic class
				devNode = new Gen7DeviceNode();
			}
			
			// DeviceId travels as a signed 16-bit value. Casting back to ushort restores values
			// above 32767: 40000 is sent as -25536 and comes back as 40000.
			devNode.DeviceId          = (ushort) thriftNode.DeviceId;
			devNode.FirmwareVersion   = string.IsNullOrWhiteSpace(thriftNode.FirmwareVersion) ? new System.Version(0,0,0,0) : new System.Version(thriftNode.FirmwareVersion);
			// The product type is reinterpreted by number instead of going through
			// FromThriftProductType's switch, so a value with no named member passes through
			// without an exception.
			devNode.ProductType       = (ProductTypeGen7)((ushort) thriftNode.ProductType);
			// A null list stays null; otherwise ToList builds a new list from the wire sequence.
			devNode.SerialNumberList  = thriftNode.SerialNumberList?.ToList();

			return devNode;
		}

		/// <summary>
		/// No sentinel check is made. ToThriftFirmwareUpdateKey writes a null bus or address as
		/// (sbyte)255, that is -1, and the unchecked cast to byte? here yields 255, a non-null
		/// value.
		/// </summary>
		public static FirmwareUpdateKey FromThriftFirmwareUpdateInfo(this ThriftFirmwareUpdateInfo thriftKey)
		{
			return new FirmwareUpdateKey(canBus: (byte?) thriftKey.Bus, canAddress: (byte?) thriftKey.Address, deviceTypeId: (ushort) thriftKey.DeviceId);
		}

		/// <summary>
		/// Goes through FromThriftProductType, so an unlisted product type throws
		/// ArgumentOutOfRangeException instead of being passed through by number.
		/// </summary>
		public static HardwareVersionInfo FromThriftHardwareVersionInfo(this ThriftHardwareVersionInfo info)
		{
			var productInfo = info.ProductType.FromThriftProductType();
			return new HardwareVersionInfo(info.DeviceId, productInfo, info.Version);
		}

		/// <summary>
		/// Lanes reach this method only when the sender called ToThriftSwimHeat with includeLanes
		/// set. The heat passed in becomes the lane's back-reference; SwimHeatId is copied
		/// separately from the wire.
		/// </summary>
		public static Lane FromThriftLane(this ThriftLane thriftLane, SwimHeat heat)
		{
			// PlaceInHeatNumber, AthleteId and PlaceInEvent map int.MinValue to null. PointsScored
			// maps double.MinValue to null: for that value the difference is 0, which is below
			// Double.Epsilon, while for 12.5 the difference is about 1.8e308. The wire field
			// IsManualOfficialFinishTime lands in IsManaualFinishTime.
			var lane = new Lane
					   {
						   Id                      = thriftLane.Id,
						   LaneNumber              = thriftLane.LaneNumber,
						   SwimHeatId              = thriftLane.SwimHeatId,
						   DiscardBackupATime      = thriftLane.DiscardBackupATime,
						   DiscardBackupBTime      = thriftLane.DiscardBackupBTime,
						   DiscardBackupCTime      = thriftLane.DiscardBackupCTime,
						   IsActive                = thriftLane.IsActive,
						   IsDisqualified          = thriftLane.IsDisqualified,
						   IsExhibition            = thriftLane.IsExhibition,
						   IsNoShow                = thriftLane.IsNoShow,
						   IsTurnedOff             = thriftLane.IsTurnedOff,
						   LengthsRequired         = thriftLane.LengthsRequired,
						   PlaceInHeatNumber       = thriftLane.PlaceInHeatNumber != int.MinValue ? thriftLane.PlaceInHeatNumber : (int?)null,
						   LaneOffReason           = thriftLane.LaneOffReason,
						   SwimHeat                = heat,
						   AthleteStatus           = thriftLane.AthleteStatus,
						   AthleteId               = thriftLane.AthleteId != int.MinValue ? thriftLane.AthleteId : (int?)null,
						   PlaceInEvent            = thriftLane.PlaceInEvent != int.MinValue ? thriftLane.PlaceInEvent : (int?)null,
						   PointsScored            = !(Math.Abs(thriftLane.PointsScored - Double.MinValue) < Double.Epsilon) ? (decimal?)thriftLane.PointsScored : null,
						   DiscardWatchATime       = thriftLane.DiscardWatchATime,
						   DiscardWatchBTime       = thriftLane.DiscardWatchBTime,
						   DiscardWatchCTime       = thriftLane.DiscardWatchCTime,
						   IsManualBackupATime     = thriftLane.IsManualBackupATime,
						   IsManualBackupBTime     = thriftLane.IsManualBackupBTime,
						   IsManualBackupCTime     = thriftLane.IsManualBackupCTime,
						   IsManualStartReaction   = thriftLane.IsManualStartReaction,
						   IsManaualFinishTime     = thriftLane.IsManualOfficialFinishTime,
						   IsPromotedBackupTime    = thriftLane.IsPromotedBackupTime,
					   };

			// ToThriftLane leaves SplitTimes unset when includeSplits is false, and this guard
			// then keeps whatever SplitTimes the Lane constructor provides.
			if (thriftLane.SplitTimes != null)
			{
				lane.SplitTimes = new System.Collections.ObjectModel.ObservableCollection<SplitTime>(thriftLane.SplitTimes.Select(s =>
				{
					// The slim form yields a SplitTime with only Length, Index, IsDummy and
					// DisregardThisSplit. The pad, relay, lap and subtractive times on the wire
					// are not read, and the split's Lane link is not set.
					return s.FromThriftSplitTimeSlim();
				}));
			}
			// Relay athletes are built after the initializer because each one needs the finished
			// lane object as its back-reference.
			if (thriftLane.RelayAthletes != null)
			{
				// The ObservableCollection constructor copies the Select result at once, so every
				// relay athlete exists before the lane is returned.
				lane.RelayAthletes = new System.Collections.ObjectModel.ObservableCollection<RelayAthlete>(thriftLane.RelayAthletes.Select(r =>
				{
					return r.FromThriftRelayAthlete(lane);
				}));
			}
			return lane;
		}

		/// <summary>
		/// The field names differ between the two sides: End is EventEnd on the wire, and each
		/// Detected...InputType is Detected...Type. ToThriftLaneInputDetectionStatus uses the same
		/// pairs in reverse.
		/// </summary>
		public static LaneInputDetectionStatus FromThriftLaneInputDetectionStatus(this ThriftLaneInputDetectionStatus thriftStatus)
		{
			return new LaneInputDetectionStatus
				   {
					   LaneNumber = thriftStatus.LaneNumber,
					   End = thriftStatus.EventEnd,
					   DetectedPadInputType = thriftStatus.DetectedPadType,
					   DetectedButtonAInputType = thriftStatus.DetectedButtonAType,
					   DetectedButtonBInputType = thriftStatus.DetectedButtonBType,
					   DetectedButtonCInputType = thriftStatus.DetectedButtonCType,
					   DetectedRelayInputType = thriftStatus.DetectedRelayType,
					   DetectedStartInputType = thriftStatus.DetectedStartType,
					   Address = (byte)thriftStatus.Address
				   };
		}

		/// <summary>
		/// The constructor is positional: lane number, turned-off flag, then near-end and far-end
		/// timing status.
		/// </summary>
		public static ServerLaneStatus FromThriftLaneStatus(this ThriftLaneStatus status)
		{
			return new ServerLaneStatus((int)status.LaneNumber, status.IsTurnedOff, status.NearEndTimingStatus, status.FarEndTimingStatus);
		}

		/// <summary>
		/// Unlike FromThriftDeviceNode, this has no empty-string default, so a null or unparsable
		/// version string throws from the System.Version constructor.
		/// </summary>
		public static LoadedAssemblyInfo FromThriftLoadedAssemblyInfo(this ThriftLoadedAssemblyInfo thriftInfo)
		{
			var version     = new Version(thriftInfo.Version);

			return new LoadedAssemblyInfo(thriftInfo.FileVersion, thriftInfo.Name, version);
		}

		/// <summary>
		/// Unpacks the wire fields into locals and then calls a positional constructor. That
		/// constructor's order (event, heat, meet, race id, race number, session, success) differs
		/// from the wire constructor used by ToThriftLogReplayComplete.
		/// </summary>
		public static LogReplayComplete FromThriftLogReplayComplete(this ThriftLogReplayComplete thriftReplayInfo)
		{
			var  meetId         = thriftReplayInfo.MeetId;
			var  raceNumber     = thriftReplayInfo.RaceNumber;
			var  eventNum       = thriftReplayInfo.EventNumber;
			var  heatNum        = thriftReplayInfo.HeatNumber;
			// The meet id is held under the name meetNum; it is the same value as meetId.
			int  meetNum        = meetId;
			int  raceId         = thriftReplayInfo.RaceId;
			int  sessionId      = thriftReplayInfo.SessionId;
			bool succeeded      = thriftReplayInfo.Success;

			// Several arguments are ints, so swapping two of them still compiles; the order must
			// match the LogReplayComplete constructor exactly.
			return new LogReplayComplete(eventNum, heatNum, meetNum, raceId, raceNumber, sessionId, succeeded);
		}

		/// <summary>
		/// Each optional reading comes in as a sentinel and leaves as a nullable;
		/// ToThriftPowerState writes the same sentinels for missing readings.
		/// </summary>
		public static PowerStateChangedEventInfo FromThriftPowerState(this ThriftPowerState thriftPowerState)
		{
			var batteryPercent  = thriftPowerState.BatteryPercent;
			var isCharging      = thriftPowerState.IsCharging;
			var external        = thriftPowerState.IsOnExternalPower;
			// int.MinValue for the raw charge means no reading.
			var charge          = thriftPowerState.RawCharge != int.MinValue ? thriftPowerState.RawCharge : (int?)null;
			// Current, Temperature, Voltage and Capacity use the double.MinValue test: a reading
			// of 3.7 gives a difference near 1.8e308 and is kept, while double.MinValue gives 0
			// and becomes null.
			var current         = !(Math.Abs(thriftPowerState.Current - Double.MinValue) < Double.Epsilon) ? thriftPowerState.Current : (double?)null;
			var temp            = !(Math.Abs(thriftPowerState.Temperature - Double.MinValue) < Double.Epsilon) ? thriftPowerState.Temperature : (double?)null;
			var voltage         = !(Math.Abs(thriftPowerState.Voltage - Double.MinValue) < Double.Epsilon) ? thriftPowerState.Voltage : (double?)null;

			var isLow           = thriftPowerState.IsLow;
			var capacity        = !(Math.Abs(thriftPowerState.Capacity - Double.MinValue) < Double.Epsilon) ? thriftPowerState.Capacity : (double?)null;
			// Positional constructor: percent, charging, external, charge, current, temperature,
			// voltage, low flag, capacity. isLow has no sentinel.
			return new PowerStateChangedEventInfo(batteryPercent, isCharging, external, charge, current, temp, voltage, isLow, capacity);
		}

		/// <summary>
		/// Copies fifteen fields one to one, each with the same name on both sides;
		/// ToThriftProductionLogData mirrors it.
		/// </summary>
		public static ProductionLogData FromThriftProductionLogData(this ThriftProductionLogData thriftLogData)
		{
			return new ProductionLogData
				   {
					   WiFiMacAddress = thriftLogData.WiFiMacAddress,
					   EthernetMacAddress = thriftLogData.EthernetMacAddress,
					   BluetoothMacAddress = thriftLogData.BluetoothMacAddress,
					   TimingControllerHardwareRev = thriftLogData.TimingControllerHardwareRev,
					   TimingControllerSerialNumber = thriftLogData.TimingControllerSerialNumber,
					   ScoreboardControllerHardwareRev = thriftLogData.ScoreboardControllerHardwareRev,
					   ScoreboardControllerSerialNumber = thriftLogData.ScoreboardControllerSerialNumber,
					   PowerControllerHardwareRev = thriftLogData.PowerControllerHardwareRev,
					   TrdxHardwareRev = thriftLogData.TrdxHardwareRev,
					   TrdxSerialNumber = thriftLogData.TrdxSerialNumber,
					   XBeeMacAddress = thriftLogData.XBeeMacAddress,
					   XBeeFirmwareRev = thriftLogData.XBeeFirmwareRev,
					   XBeeHardwareRev = thriftLogData.XBeeHardwareRev,
					   SataModelNumber = thriftLogData.SataModelNumber,
					   SataSerialNumber = thriftLogData.SataSerialNumber
				   };
		}

		/// <summary>
		/// Translates by member name, not by number. Some pairs are named differently
		/// (LegacyBackplane and Id_GenericBackplane, SerialBackplane and Id_Backplane). A Gen7 id
		/// with no Thrift counterpart can never come out of this method.
		/// </summary>
		public static ProductTypeGen7 FromThriftProductType(this ThriftProductType info)
		{
			switch (info)
			{
				// ToThriftProductType maps Id_Invalid and eight other ids to None, and None comes
				// back here as Id_Invalid. For example, Id_PaceClock → None → Id_Invalid.
				case ThriftProductType.None:
					return ProductTypeGen7.Id_Invalid;
				case ThriftProductType.TitaniumDeckplate:
					return ProductTypeGen7.Id_TitaniumDeck;
				case ThriftProductType.StartWallPlate:
					return ProductTypeGen7.Id_StartWall;
				case ThriftProductType.StartDeckPlate:
					return ProductTypeGen7.Id_StartDeck;
				case ThriftProductType.QuickConnectHub:
					return ProductTypeGen7.Id_QuickConnectHub;
				case ThriftProductType.LaneHarnessPrimaryLow:
					return ProductTypeGen7.Id_LaneHarnessPrimaryLow;
				case ThriftProductType.LaneHarnessPrimaryHigh:
					return ProductTypeGen7.Id_LaneHarnessPrimaryHigh;
				case ThriftProductType.LaneHarnessBackupLow:
					return ProductTypeGen7.Id_LaneHarnessBackupLow;
				case ThriftProductType.LaneHarnessBackupHigh:
					return ProductTypeGen7.Id_LaneHarnessBackupHigh;
				case ThriftProductType.QuickConnectWallPlate:
					return ProductTypeGen7.Id_QuickConnectWall;
				case ThriftProductType.QuickConnectDeckPlate:
					return ProductTypeGen7.Id_QuickConnectDeck;
				case ThriftProductType.TimerWallPlate:
					return ProductTypeGen7.Id_TimerWall;
				case ThriftProductType.TimerDeckPlate:
					return ProductTypeGen7.Id_TimerDeck;
				case ThriftProductType.BulkheadWallPlate:
					return ProductTypeGen7.Id_BulkheadWall;
				case ThriftProductType.BulkheadDeckPlate:
					return ProductTypeGen7.Id_BulkheadDeck;
				case ThriftProductType.ScoreboardWallPlate:
					return ProductTypeGen7.Id_ScoreboardWall;
				case ThriftProductType.ScoreboardDeckPlate:
					return ProductTypeGen7.Id_ScoreboardDeck;
				case ThriftProductType.ScoreboardController:
					return ProductTypeGen7.Id_ScoreboardController;
				case ThriftProductType.PowerController:
					return ProductTypeGen7.Id_PowerController;
				case ThriftProductType.TimingController:
					return ProductTypeGen7.Id_TimingController;
				case ThriftProductType.ScoreboardDataCommands:
					return ProductTypeGen7.Id_ScoreboardDataCommands;
				case ThriftProductType.ScoreboardAPassthrough:
					return ProductTypeGen7.Id_ScoreboardAPassthrough;
				case ThriftProductType.ScoreboardBPassthrough:
					return ProductTypeGen7.Id_ScoreboardBPassthrough;
				case ThriftProductType.ScoreboardCPassthrough:
					return ProductTypeGen7.Id_ScoreboardCPassthrough;
				case ThriftProductType.WirelessCommands:
					return ProductTypeGen7.Id_WirelessCommands;
				case ThriftProductType.TimerSweepLed:
					return ProductTypeGen7.Id_TimerSweepLed;
				// The five lettered legacy backplanes map to BackplaneA through BackplaneE; the
				// unlettered one maps to the generic id.
				case ThriftProductType.LegacyBackplane:
					return ProductTypeGen7.Id_GenericBackplane;
				case ThriftProductType.LegacyBackplaneA:
					return ProductTypeGen7.Id_BackplaneA;
				case ThriftProductType.LegacyBackplaneB:
					return ProductTypeGen7.Id_BackplaneB;
				case ThriftProductType.LegacyBackplaneC:
					return ProductTypeGen7.Id_BackplaneC;
				case ThriftProductType.LegacyBackplaneD:
					return ProductTypeGen7.Id_BackplaneD;
				case ThriftProductType.LegacyBackplaneE:
					return ProductTypeGen7.Id_BackplaneE;
				case ThriftProductType.SerialBackplane:
					return ProductTypeGen7.Id_Backplane;
				case ThriftProductType.TimerServer:
					return ProductTypeGen7.Id_TimerServerDevice;
				// Any value not listed, including a number with no named member, throws
				// ArgumentOutOfRangeException carrying that value.
				default:
					throw new ArgumentOutOfRangeException(nameof(info), info, null);
			}
		}

		/// <summary>
		/// The wire tag has no meet reference; the meet passed in is attached so that
		/// FromThriftSwimMeet can link each tag to the meet it is building.
		/// </summary>
		public static RecordTag FromThriftRecordTag(this ThriftRecordTag thriftRecordTag, SwimMeet swimMeet)
		{
			return new RecordTag
				   {
					   Id                   = thriftRecordTag.Id,
					   Code                 = thriftRecordTag.Code,
					   SwimMeet             = swimMeet,
					   IsTimeStandard       = thriftRecordTag.IsTimeStandard,
					   UsedForScoreboard    = thriftRecordTag.UsedForScoreboard,
					   Order                = thriftRecordTag.Order,
				   };
		}

		/// <summary>
		/// A Time of Int64.MinValue means no time. Otherwise the value is a tick count: 523,100,000
		/// ticks is 52.31 s.
		/// </summary>
		public static RecordTime FromThriftRecordTime(this ThriftRecordTime thriftRecordTime, SwimEvent swimEvent)
		{
			return new RecordTime
				   {
					   Id                   = thriftRecordTime.Id,
					   Code                 = thriftRecordTime.Code,
					   HolderName           = thriftRecordTime.HolderName,
					   HolderTeam           = thriftRecordTime.HolderTeam,
					   SwimEventId          = thriftRecordTime.SwimEventId,
					   SwimEvent            = swimEvent,
					   IsTimeStandard       = thriftRecordTime.IsTimeStandard,
					   UsedForScoreboard    = thriftRecordTime.UsedForScoreboard,
					   Order                = thriftRecordTime.Order,
					   Time                 = thriftRecordTime.Time != Int64.MinValue ? new TimeSpan(thriftRecordTime.Time) : (TimeSpan?)null,
				   };
		}

		/// <summary>
		/// AthleteId and LaneId map int.MinValue to null. Lane is the object passed by
		/// FromThriftLane and is set independently of LaneId.
		/// </summary>
		public static RelayAthlete FromThriftRelayAthlete(this ThriftRelayAthlete thriftRelayAthlete, Lane lane)
		{
			return new RelayAthlete()
				   {
					   Id                   = thriftRelayAthlete.Id,
					   AthleteId            = thriftRelayAthlete.AthleteId != int.MinValue ? thriftRelayAthlete.AthleteId : (int?)null,
					   ExchangePosition     = thriftRelayAthlete.ExchangePosition,
					   LaneId               = thriftRelayAthlete.LaneId != int.MinValue ? thriftRelayAthlete.LaneId : (int?)null,
					   Lane                 = lane
				   };
		}

		/// <summary>
		/// Description does not travel on the wire. It is looked up in
		/// ScoreboardDefaults.DefaultMappings by channel number, taking the first match, and is
		/// null when no default entry has that channel.
		/// </summary>
		public static ScoreboardMapping FromThriftScoreboardMapping(this ThriftScoreboardMapping thriftMapping)
		{
			// A MappedModule of -1 means none and becomes null, the reverse of `?? -1` in
			// ToThriftScoreboardMapping.
			var newMapping = new ScoreboardMapping
							 {
								 Id                 = thriftMapping.Id,
								 ChannelNumber      = thriftMapping.ChannelNumber,
								 IsDynamicModule    = thriftMapping.IsDynamicModule,
								 MappedModule       = thriftMapping.MappedModule != -1 ? thriftMapping.MappedModule : (int?)null,
								 Description        = ScoreboardDefaults.DefaultMappings.FirstOrDefault(c => c.ChannelNumber == thriftMapping.ChannelNumber)?.Description
			                 };

			return newMapping;
		}

		/// <summary>
		/// Each numeric wire field is cast to byte. The wire Status value lands in the parameter
		/// that ToThriftSerialAdcStreamInfo reads back as State.
		/// </summary>
		public static AdcStreamValuesEventInfo FromThriftSerialAdcStreamInfo(this ThriftAdcStreamInfo thriftInfo)
		{
			return new AdcStreamValuesEventInfo((byte)thriftInfo.CourseId,
												(byte)thriftInfo.LaneNumber,
			                                    thriftInfo.MessageType,
												(byte)thriftInfo.NewValue,
			                                    thriftInfo.Status,
			                                    (byte)thriftInfo.Address);
		}

		/// <summary>
		/// Segment ids are cast from the signed wire bytes to byte; ToThriftSerialCourseInfo casts
		/// them the other way.
		/// </summary>
		public static CourseMapping FromThriftSerialCourseInfo(this ThriftSerialCourseInfo thiftCourseInfo)
		{
			var newCourse    = new CourseMapping
							   {
								   CourseName                   = thiftCourseInfo.CourseName,
								   FarEndSegmentId              = (byte)thiftCourseInfo.FarEndSegmentId,
								   NearEndSegmentId             = (byte)thiftCourseInfo.NearEndSegmentId,
							   };
			
			newCourse.Id                = thiftCourseInfo.Id;
			newCourse.IsValidUnderCurrentConfig = thiftCourseInfo.IsCurrentlyAllowed;
			newCourse.LaneCount         = thiftCourseInfo.LaneCount;
			// MappingErrors must not be null on the wire, or Select throws. Each error is rebuilt
			// with only its description.
			newCourse.MappingErrors     = thiftCourseInfo.MappingErrors.Select(m => new CourseMappingError() {ErrorDescription = m.ErrorDescription}).ToList();
			// The wire name IsAllowedButIncomplete corresponds to IsMissingFarEnd here, and
			// IsCurrentlyAllowed to IsValidUnderCurrentConfig.
			newCourse.IsMissingFarEnd   = thiftCourseInfo.IsAllowedButIncomplete;
			// ToThriftSerialCourseInfo sends a null AssignedCourseId as 0, and 0 is stored here as
			// is.
			newCourse.AssignedCourseId  = thiftCourseInfo.AssignedCourseId;
			

			return newCourse;
		}

		/// <summary>
		/// A segment carries an id, a name, a bulkhead flag and an optional list of allowed stop
		/// addresses.
		/// </summary>
		public static Gen7SerialSegment FromThriftSerialSegment(this ThriftSerialSegment thriftSegment)
		{
			var segment = new Gen7SerialSegment()
			       {
				       Id = thriftSegment.Id,
				       SegmentName = thriftSegment.SegmentName,
				       IsBulkhead = thriftSegment.IsBulkhead
			       };

			// When the wire list is null, AllowedStopAddresses keeps the Gen7SerialSegment
			// default. Otherwise each entry is cast to byte into a new list.
			if (thriftSegment.AllowedStopAddresses != null)
			{
				segment.AllowedStopAddresses = thriftSegment.AllowedStopAddresses.Select(i => (byte)i).ToList();
			}
			return segment;
		}

		/// <summary>
		/// Builds the session first, then its settings and events, both of which receive the
		/// session as their back-reference.
		/// </summary>
		public static Session FromThriftSession(this ThriftSession thriftSession, SwimMeet meet)
		{
			// StartDate is a tick count, with long.MinValue meaning no start time.
			var session            = new Session
									 {
										 Id                           = thriftSession.Id,
										 AlwaysOffLanesString         = thriftSession.AlwaysOffLanesString,
										 FirstLane                    = thriftSession.FirstLane,
										 LaneMapping                  = thriftSession.LaneMapping,
										 FarEndLaneMapping            = thriftSession.FarEndLaneMapping,
										 LanesInPool                  = thriftSession.LanesInPool,
										 PoolLength                   = thriftSession.PoolLength,
										 PoolUnit                     = thriftSession.PoolUnit,
										 SessionNumber                = thriftSession.SessionNumber,
										 StartTime                    = thriftSession.StartDate != long.MinValue ? new DateTime(thriftSession.StartDate) : (DateTime?)null,
										 Tag                          = thriftSession.Tag,
										 SwimMeetId                   = thriftSession.SwimMeetId,
										 SwimMeet                     = meet,
										 SerialCourseConfigIdsString  = thriftSession.SerialCourseConfigIdsString
									 };

			// Must run after the initializer, because the settings converter copies session.Id
			// into SessionId. thriftSession.Settings must not be null, since that converter reads
			// its fields directly.
			session.Settings = FromThriftSessionSpecificSettings(thriftSession.Settings, session);

			// SwimEvents must not be null. Each event gets this session, and its heats and record
			// times are rebuilt beneath it.
			session.Events    = new System.Collections.ObjectModel.ObservableCollection<SwimEvent>(thriftSession.SwimEvents.Select(e=> e.FromThriftSwimEvent(session)));

			return session;
		}

		/// <summary>
		/// Same shape as FromThriftScoreboardMapping but produces the session-level type;
		/// Description again comes from the defaults by channel number.
		/// </summary>
		public static SessionSpecificScoreboardMapping FromThriftSessionSpecificScoreboardMapping(this ThriftScoreboardMapping thriftMapping)
		{
			var newMapping = new SessionSpecificScoreboardMapping
							 {
								 ChannelNumber          = thriftMapping.ChannelNumber,
								 IsDynamicModule        = thriftMapping.IsDynamicModule,
								 MappedModule           = thriftMapping.MappedModule != -1 ? thriftMapping.MappedModule : (int?)null,
								 Id                     = thriftMapping.Id,
								 Description     = ScoreboardDefaults.DefaultMappings.FirstOrDefault(c => c.ChannelNumber == thriftMapping.ChannelNumber)?.Description

			                 };

			return newMapping;
		}

		/// <summary>
		/// Both arguments must be non-null: thriftSettings is read field by field, and session
		/// supplies the back-reference and SessionId.
		/// </summary>
		public static SessionSpecificSettings FromThriftSessionSpecificSettings(this ThriftSessionSpecificSettings thriftSettings, Session session)
		{
			// The wire LaneMapping becomes NearEndLaneMapping, and ScoreboardSingleLineListString
			// becomes ScoreboardSingleLineModuleListString. Durations are tick counts with no
			// sentinel: 300,000 ticks is 0.03 s, and 0 is TimeSpan.Zero. thriftSettings.Mappings
			// must not be null.
			var settings = new SessionSpecificSettings
						   {
							   AlwaysOffLanesString  = thriftSettings.AlwaysOffLanesString,
							   FirstLane = thriftSettings.FirstLane,
							   NearEndLaneMapping    = thriftSettings.LaneMapping,
							   FarEndLaneMapping     = thriftSettings.FarEndLaneMapping,
							   LanesInPool = thriftSettings.LanesInPool,
							   PoolLength = thriftSettings.PoolLength,
							   PoolUnit = thriftSettings.PoolUnit,
							   TimingResolution = thriftSettings.TimingResolution,
							   PadDelayAtStart = new TimeSpan(thriftSettings.PadDelayAtStart),
							   NearEndPadDelay = new TimeSpan(thriftSettings.NearEndPadDelay),
							   FarEndPadDelay = new TimeSpan(thriftSettings.FarEndPadDelay),
							   RelayJudgingInterval = new TimeSpan(thriftSettings.RelayJudgingInterval),
							   BackupComparisonInterval = new TimeSpan(thriftSettings.BackupComparisonInterval),
							   BackupButtonAdjustment = new TimeSpan(thriftSettings.BackupButtonAdjustment),
							   NearEndPrimaryFinish = thriftSettings.NearEndPrimaryFinish,
							   FarEndPrimaryFinish = thriftSettings.FarEndPrimaryFinish,
							   NearEndRelayJudgingDevice = thriftSettings.NearEndRelayJudgingDevice,
							   FarEndRelayJudgingDevice = thriftSettings.FarEndRelayJudgingDevice,
							   OddLengthRaceStartEnd = thriftSettings.OddLengthRaceStartEnd,
							   EvenLengthRaceStartEnd = thriftSettings.EvenLengthRaceStartEnd,
							   RecordBackupSplits = thriftSettings.RecordBackupSplits,
							   PromoteInputsFarEnd = thriftSettings.PromoteInputsFarEnd,
							   PromoteInputsNearEnd = thriftSettings.PromoteInputsNearEnd,
							   SplitDisplayTime1 = new TimeSpan(thriftSettings.SplitDisplayTime1),
							   SplitDisplayTime2 = new TimeSpan(thriftSettings.SplitDisplayTime2),
							   PostIntermediatePlaces = thriftSettings.PostIntermediatePlaces,
							   ScoreboardSplits = thriftSettings.ScoreboardSplits,
							   ShowStartReactionTimes = thriftSettings.ShowStartReactionTimes,
							   AutomaticallyAdjustLaneMalfunction = thriftSettings.AutomaticallyAdjustLaneMalfunction,
							   ScoreboardMappings = new CommonData.BaseClasses.NotifyingObservableCollection<SessionSpecificScoreboardMapping>(thriftSettings.Mappings.Select(m => m.FromThriftSessionSpecificScoreboardMapping())),
							   DisableStartReactionForBackstroke = thriftSettings.DisableStartReactionForBackstroke,
							   ClearLanesOnNextRace = thriftSettings.ClearLanesOnNextRace,
							   EmulateTenLaneNumber = thriftSettings.EmulateTenLaneNumber,
							   LengthsCountDirection = thriftSettings.LengthsCountDirection,
							   ModuleOrder = thriftSettings.ModuleOrder,
							   ModulesUsed = thriftSettings.ModulesUsed,
							   Use24HourClock = thriftSettings.Use24HourClock,
							   ShowSecondsOnTimeOfDay = thriftSettings.ShowSecondsOnTimeOfDay,
							   NameCasing = thriftSettings.NameCasing,
							   NameFormat = thriftSettings.NameFormat,
							   RecordFlag = thriftSettings.RecordFlag,
							   ScoreboardIntensity = thriftSettings.ScoreboardIntensity,
							   ScoreboardPhasingTime = new TimeSpan(thriftSettings.ScoreboardPhasingTime),
							   ScoreboardPhasingEnabled = thriftSettings.ScoreboardPhasingEnabled,
							   ScoreboardSingleLineStepTime = new TimeSpan(thriftSettings.ScoreboardSingleLineStepTime),
							   ScoreboardSingleLineIncludePlaceOrder = thriftSettings.ScoreboardSingleLineIncludePlaceOrder,
							   ScoreboardSingleLineStepCount = thriftSettings.ScoreboardSingleLineStepCount,
							   ScoreboardSingleLineModuleListString = thriftSettings.ScoreboardSingleLineListString,
							   NearEndCableHarnessLaneMapping = thriftSettings.NearEndCableHarnessLaneMapping,
							   FarEndCableHarnessLaneMapping = thriftSettings.FarEndCableHarnessLaneMapping,
							   OnlyUseBackstrokeStartReactionForBackstrokeEvents = thriftSettings.OnlyUseBackstrokeStartReactionForBackstrokeEvents,
							   Session = session,
							   SessionId = session.Id,
							   MissedTouchWarning = thriftSettings.MissedTouchWarning,
							   NearEndAdvancedLaneMappingString = thriftSettings.NearEndAdvancedLaneMappingString,
							   FarEndAdvancedLaneMappingString = thriftSettings.FarEndAdvancedLaneMappingString
						   };

			return settings;
		}

		/// <summary>
		/// Copies ids, flags, length, index and the add time. The split's time values are not read
		/// here, and Lane is the object passed in.
		/// </summary>
		public static SplitTime FromThriftSplitTime(this ThriftSplitTime thriftSplitTime, Lane lane)
		{
			// PreviousSplitId, LaneId and Index map int.MinValue to null. SplitAddTime has no
			// sentinel; DateTime rejects tick counts outside its range, such as long.MinValue,
			// with ArgumentOutOfRangeException.
			var splitTime  = new SplitTime()
							 {
								 Id                     = thriftSplitTime.Id,
								 IsManualPadTime        = thriftSplitTime.IsManualPadTime,
								 Lane                   = lane,
								 LaneId                 = thriftSplitTime.LaneId != int.MinValue ? thriftSplitTime.LaneId : (int?)null,
								 Length                 = thriftSplitTime.Length,
								 PreviousSplitId        = thriftSplitTime.PreviousSplitId != int.MinValue ? thriftSplitTime.PreviousSplitId : (int?)null,
								 IsManualRelayTime      = thriftSplitTime.IsManualRelayTime,
								 IsManualBackupATime    = thriftSplitTime.IsManualBackupATime,
								 IsManualBackupBTime    = thriftSplitTime.IsManualBackupBTime,
								 IsManualBackupCTime    = thriftSplitTime.IsManualBackupCTime,
								 Index                  = thriftSplitTime.Index != int.MinValue ? thriftSplitTime.Index : (int?)null,
								 SplitAddTime           = new DateTime(thriftSplitTime.SplitAddTime),
								 IsDummy                = thriftSplitTime.IsDummy,
								 DisregardThisSplit     = thriftSplitTime.DisregardThisSplit
							 };

			return splitTime;
		}

		/// <summary>
		/// The slim form carries no ids; used by FromThriftLane for each of its splits.
		/// </summary>
		public static SplitTime FromThriftSplitTimeSlim(this ThriftSplitTimeSlim thriftSplitTime)
		{
			var splitTime  = new SplitTime()
							 {
								 Length                 = thriftSplitTime.Length,
								 Index                  = thriftSplitTime.Index != int.MinValue ? thriftSplitTime.Index : (int?)null,
								 IsDummy                = thriftSplitTime.IsDummy,
								 DisregardThisSplit     = thriftSplitTime.DisregardThisSplit
							 };

			return splitTime;
		}

		/// <summary>
		/// A start list holds event and heat numbers, two record times, a title, a session id and
		/// per-lane entries.
		/// </summary>
		public static StartList FromThriftStartList(this ThriftStartList thriftStartList)
		{
			// ToThriftStartList sends a missing record time as 0 ticks, so it arrives as
			// TimeSpan.Zero here. A null lane list stays null in both directions.
			var startList = new StartList()
							{
								EventNumber = thriftStartList.EventNumber,
								HeatNumber = thriftStartList.HeatNumber,
								RecordTime1 = new TimeSpan(thriftStartList.RecordTime1),
								RecordTime2 = new TimeSpan(thriftStartList.RecordTime2),
								EventTitle = thriftStartList.EventTitle,
								SessionId = thriftStartList.SessionId,
								Lanes = thriftStartList.Lanes?.Select(l => l.FromThriftStartListLane()).ToList()
							};
			return startList;
		}

		/// <summary>
		/// Plain field-for-field copy of one start list entry.
		/// </summary>
		public static StartListLane FromThriftStartListLane(this ThriftStartListLane thriftStartListLane)
		{
			var lane = new StartListLane()
					   {
						   LaneNumber = thriftStartListLane.LaneNumber,
						   LastName = thriftStartListLane.LastName,
						   FirstName = thriftStartListLane.FirstName,
						   Team = thriftStartListLane.Team,
						   Age = thriftStartListLane.Age
					   };
			return lane;
		}

		/// <summary>
		/// Builds the event, then its record times and heats, each pointing back at this event.
		/// RecordTimes and Heats on the wire must not be null.
		/// </summary>
		public static SwimEvent FromThriftSwimEvent(this ThriftSwimEvent thriftSwimEvent, Session session)
		{
			// LowerAge and UpperAge map int.MinValue to null; the session passed in becomes the
			// back-reference, while SessionId comes from the wire.
			var swimEvent          = new SwimEvent
									 {
										 Id = thriftSwimEvent.Id,
										 SessionId = thriftSwimEvent.SessionId,
										 CustomAgeGroupString = thriftSwimEvent.CustomAgeGroupString,
										 CustomString = thriftSwimEvent.CustomString,
										 Distance = thriftSwimEvent.Distance,
										 EventNumber = thriftSwimEvent.EventNumber,
										 Gender = thriftSwimEvent.Gender,
										 IsCustom = thriftSwimEvent.IsCustom,
										 IsRelay = thriftSwimEvent.IsRelay,
										 LowerAge = thriftSwimEvent.LowerAge != int.MinValue ? thriftSwimEvent.LowerAge : (int?)null,
										 NumberOfRelaySwimmers = thriftSwimEvent.NumberOfRelaySwimmers,
										 Order = thriftSwimEvent.Order,
										 PoolLength = thriftSwimEvent.PoolLength,
										 PoolUnit = thriftSwimEvent.PoolUnit,
										 RaceOptions = thriftSwimEvent.RaceOptions,
										 Round = thriftSwimEvent.Round,
										 Stroke = thriftSwimEvent.Stroke,
										 Tag = thriftSwimEvent.Tag,
										 UpperAge = thriftSwimEvent.UpperAge != int.MinValue ? thriftSwimEvent.UpperAge : (int?)null,
										 Session = session,
										 EventStatus = thriftSwimEvent.EventStatus,
										 StartEnd = thriftSwimEvent.StartEnd
									 };
			// Set after the initializer because each record time needs the finished swimEvent
			// object.
			swimEvent.RecordTimes  = new System.Collections.ObjectModel.ObservableCollection<RecordTime>(thriftSwimEvent.RecordTimes.Select(r => r.FromThriftRecordTime(swimEvent)));
			// Heats sent by ToThriftSwimEvent carry no lanes, because it passes includeLanes
			// false. FromThriftSwimHeat's null check then leaves each heat's Lanes as constructed.
			swimEvent.Heats        = new System.Collections.ObjectModel.ObservableCollection<SwimHeat>(thriftSwimEvent.Heats.Select(r => r.FromThriftSwimHeat(swimEvent)));

			return swimEvent;
		}

		/// <summary>
		/// Heat fields plus an optional lane list, with the event passed in as back-reference.
		/// </summary>
		public static SwimHeat FromThriftSwimHeat(this ThriftSwimHeat thriftSwimHeat, SwimEvent swimEvent)
		{
			// StartDate uses long.MinValue for no start, and the ages use int.MinValue.
			// BackupTimeAdjustment and BackupComparisonInterval are plain tick counts with no
			// sentinel.
			var heat = new SwimHeat()
					   {
						   Id                       = thriftSwimHeat.Id,
						   SwimEventId              = thriftSwimHeat.SwimEventId,
						   HeatNumber               = thriftSwimHeat.HeatNumber,
						   SwimEvent                = swimEvent,
						   PoolUnit                 = thriftSwimHeat.PoolUnit,
						   PoolLength               = thriftSwimHeat.PoolLength,
						   StartTime                = thriftSwimHeat.StartDate != long.MinValue ? new DateTime(thriftSwimHeat.StartDate) : (DateTime?)null,
						   BackupTimeAdjustment     = new TimeSpan(thriftSwimHeat.BackupTimeAdjustment),
						   Distance                 = thriftSwimHeat.Distance,
						   FalseStart               = thriftSwimHeat.FalseStart,
						   FirstLane                = thriftSwimHeat.FirstLane,
						   IsFinished               = thriftSwimHeat.IsFinished,
						   IsRelay                  = thriftSwimHeat.IsRelay,
						   IsRunning                = thriftSwimHeat.IsRunning,
						   RaceNumber               = thriftSwimHeat.RaceNumber,
						   RaceOptions              = thriftSwimHeat.RaceOptions,
						   TimingResolution         = thriftSwimHeat.TimingResolution,
						   CustomString             = thriftSwimHeat.CustomString,
						   CustomAgeGroupString     = thriftSwimHeat.CustomAgeGroupString,
						   EventTag                 = thriftSwimHeat.EventTag,
						   Gender                   = thriftSwimHeat.Gender,
						   IsCustom                 = thriftSwimHeat.IsCustom,
						   LowerAge                 = thriftSwimHeat.LowerAge != int.MinValue ? thriftSwimHeat.LowerAge : (int?)null,
						   UpperAge                 = thriftSwimHeat.UpperAge != int.MinValue ? thriftSwimHeat.UpperAge : (int?)null,
						   NumberOfRelaySwimmers    = thriftSwimHeat.NumberOfRelaySwimmers,
						   Round                    = thriftSwimHeat.Round,
						   Stroke                   = thriftSwimHeat.Stroke,
						   HeatStatus               = thriftSwimHeat.HeatStatus,
						   StartEnd                 = thriftSwimHeat.StartEnd,
						   FinishEnd                = thriftSwimHeat.FinishEnd,
						   BackupComparisonInterval = new TimeSpan(thriftSwimHeat.BackupComparisonInterval),
					   };

			// Lanes are rebuilt only when present, each with this heat as its parent.
			if (thriftSwimHeat.Lanes != null)
			{
				heat.Lanes  = new System.Collections.ObjectModel.ObservableCollection<Lane>(thriftSwimHeat.Lanes.Select(l => l.FromThriftLane(heat)));
			}
			return heat;
		}

		/// <summary>
		/// Root of the full rebuild: the meet, then its record tags and sessions, and through the
		/// sessions the events, heats and lanes. RecordTags and Sessions must not be null.
		/// </summary>
		public static SwimMeet FromThriftSwimMeet(this ThriftSwimMeet thriftSwimMeet)
		{
			// StartDate and EndDate are tick counts, with long.MinValue meaning no date.
			var swimMeet           = new SwimMeet()
									 {
										 Id                             = thriftSwimMeet.Id,
										 IsArchived                     = thriftSwimMeet.IsArchived,
										 StartDate                      = thriftSwimMeet.StartDate != long.MinValue ? new DateTime(thriftSwimMeet.StartDate) : (DateTime?)null,
										 EndDate                        = thriftSwimMeet.EndDate != long.MinValue ? new DateTime(thriftSwimMeet.EndDate) : (DateTime?)null,
										 Host                           = thriftSwimMeet.Host,
										 HowManyIndividualPlacesToScore = thriftSwimMeet.HowManyIndividualPlacesToScore,
										 HowManyRelayPlacesToScore      = thriftSwimMeet.HowManyRelayPlacesToScore,
										 HowManyToScorePerTeam          = thriftSwimMeet.HowManyToScorePerTeam,
										 IndividualPointsString         = thriftSwimMeet.IndividualPointsString,
										 Location                       = thriftSwimMeet.Location,
										 RelayPointsString              = thriftSwimMeet.RelayPointsString,
										 Title                          = thriftSwimMeet.Title,
										 GoverningBody                  = thriftSwimMeet.GoverningBody
									 };
			// Tags and sessions are converted after the initializer so each can reference the
			// finished swimMeet.
			swimMeet.RecordTags         = new System.Collections.ObjectModel.ObservableCollection<RecordTag>(thriftSwimMeet.RecordTags.Select(rt => rt.FromThriftRecordTag(swimMeet)));
			swimMeet.Sessions           = new System.Collections.ObjectModel.ObservableCollection<Session>(thriftSwimMeet.Sessions.Select(s => s.FromThriftSession(swimMeet)));

			return swimMeet;
		}

		/// <summary>
		/// Global settings. Durations are tick counts with no sentinel, and Mappings on the wire
		/// must not be null.
		/// </summary>
		public static SwimmingSettings FromThriftSwimmingSettings(this ThriftSwimmingSettings thriftSettings)
		{
			var settings = new SwimmingSettings
						   {
							   BackupButtonAdjustment               = new TimeSpan(thriftSettings.BackupButtonAdjustment),
							   BackupComparisonInterval             = new TimeSpan(thriftSettings.BackupComparisonInterval),
							   ClearLanesOnNextRace                 = thriftSettings.ClearLanesOnNextRace,
							   DefaultPoolUnit                      = thriftSettings.DefaultPoolUnit,
							   DefaultAlwaysOffLanesString          = thriftSettings.DefaultAlwaysOffLanesString,
							   DefaultFirstLane                     = thriftSettings.DefaultFirstLane,
							   DefaultLaneMapping                   = thriftSettings.DefaultLaneMapping,
							   DefaultLanesInPool                   = thriftSettings.DefaultLanesInPool,
							   DefaultPoolLength                    = thriftSettings.DefaultPoolLength,
							   EmulateTenLaneNumber                 = thriftSettings.EmulateTenLaneNumber,
							   EvenLengthRaceStartEnd               = thriftSettings.EvenLengthRaceStartEnd,
							   FarEndPadDelay                       = new TimeSpan(thriftSettings.FarEndPadDelay),
							   FarEndPrimaryFinish                  = thriftSettings.FarEndPrimaryFinish,
							   FarEndRelayJudgingDevice             = thriftSettings.FarEndRelayJudgingDevice,
                               LengthsCountDirection                = thriftSettings.LengthsCountDirection,
							   TimingResolution                     = thriftSettings.TimingResolution,
							   ModuleOrder                          = thriftSettings.ModuleOrder,
							   ModulesUsed                          = thriftSettings.ModulesUsed,
							   NameCasing                           = thriftSettings.NameCasing,
							   NameFormat                           = thriftSettings.NameFormat,
							   NearEndPadDelay                      = new TimeSpan(thriftSettings.NearEndPadDelay),
							   NearEndPrimaryFinish                 = thriftSettings.NearEndPrimaryFinish,
							   NearEndRelayJudgingDevice            = thriftSettings.NearEndRelayJudgingDevice,
							   OddLengthRaceStartEnd                = thriftSettings.OddLengthRaceStartEnd,
							   PadDelayAtStart                      = new TimeSpan(thriftSettings.PadDelayAtStart),
							   PaperSize                            = thriftSettings.PaperSize,
							   PostIntermediatePlaces               = thriftSettings.PostIntermediatePlaces,
							   PrintSponsorMessage                  = thriftSettings.PrintSponsorMessage,
							   PromoteInputsFarEnd                  = thriftSettings.PromoteInputsFarEnd,
							   PromoteInputsNearEnd                 = thriftSettings.PromoteInputsNearEnd,
							   RecordBackupSplits                   = thriftSettings.RecordBackupSplits,
							   RecordFlag                           = thriftSettings.RecordFlag,
							   RelayJudgingInterval                 = new TimeSpan(thriftSettings.RelayJudgingInterval),
							   ScoreboardIntensity                  = thriftSettings.ScoreboardIntensity,
							   ScoreboardSplits                     = thriftSettings.ScoreboardSplits,
							   ShowStartReactionTimes               = thriftSettings.ShowStartReactionTimes,
							   SplitDisplayTime1                    = new TimeSpan(thriftSettings.SplitDisplayTime1),
							   SplitDisplayTime2                    = new TimeSpan(thriftSettings.SplitDisplayTime2),
							   GoverningBody                        = thriftSettings.GoverningBody,
							   AutomaticallyAdjustLaneMalfunction   = thriftSettings.AutomaticallyAdjustLaneMalfunction
						   };

			// Each mapping's Description is filled from ScoreboardDefaults by channel number, not
			// from the wire.
			settings.ScoreboardMappings     = new System.Collections.ObjectModel.ObservableCollection<ScoreboardMapping>(thriftSettings.Mappings.Select(m => m.FromThriftScoreboardMapping()));
			// The byte casts undo the sbyte casts in ToThriftSwimmingSettings: channel 200 is sent
			// as -56 and comes back as 200.
			settings.WirelessChannel        = (byte) thriftSettings.WirelessChannel;
			settings.WirelessPan            = (byte) thriftSettings.WirelessPan;
			settings.EnableWireless         = thriftSettings.EnableWireless;
			settings.BeeperVolume           = (byte) thriftSettings.BeeperVolume;
			settings.Use24HourClock         = thriftSettings.Use24HourClock;
			settings.ShowSecondsOnTimeOfDay = thriftSettings.ShowSecondsOnTimeOfDay;
			settings.DisableStartReactionForBackstroke = thriftSettings.DisableStartReactionForBackstroke;
			settings.DefaultFarEndLaneMapping = thriftSettings.DefaultFarEndLaneMapping;
			settings.DefaultScoreboardPhasingEnabled = thriftSettings.DefaultScoreboardPhasingEnabled;
			settings.DefaultScoreboardPhasingTime = new TimeSpan(thriftSettings.DefaultScoreboardPhasingTime);
			settings.DefaultScoreboardSingleLineIncludePlaceOrder = thriftSettings.DefaultScoreboardSingleLineIncludePlaceOrder;
			settings.DefaultScoreboardSingleLineStepCount = thriftSettings.DefaultScoreboardSingleLineStepCount;
			settings.DefaultScoreboardSingleLineStepTime = new TimeSpan(thriftSettings.DefaultScoreboardSingleLineStepTime);
			settings.DefaultScoreboardSingleLineModuleListString = thriftSettings.DefaultSingleLineScoreboardModuleListString;
			settings.DefaultNearEndCableHarnessLaneMapping = thriftSettings.DefaultNearEndCableHarnessLaneMapping;
			settings.DefaultFarEndCableHarnessLaneMapping = thriftSettings.DefaultFarEndCableHarnessLaneMapping;
			settings.OnlyUseBackstrokeStartReactionForBackstrokeEvents = thriftSettings.OnlyUseBackstrokeStartReactionForBackstrokeEvents;
			settings.NearEndAdvancedLaneMappingString = thriftSettings.NearEndAdvancedLaneMappingString;
			settings.FarEndAdvancedLaneMappingString = thriftSettings.FarEndAdvancedLaneMappingString;
			settings.MissedTouchWarning = thriftSettings.MissedTouchWarning;

			// The primary-pool fields use -1 for no pool and become null.
			settings.BlueSquarePrimaryPool = thriftSettings.BlueSquarePrimaryPool != -1 ? thriftSettings.BlueSquarePrimaryPool : (int?)null;
			settings.BlackDiamondPrimaryPool = thriftSettings.BlackDiamondPrimaryPool != -1 ? thriftSettings.BlackDiamondPrimaryPool : (int?)null;
			settings.BlueSquareOutputProtocol = thriftSettings.BlueSquareOutputProtocol;
			settings.BlackDiamondOutputProtocol = thriftSettings.BlackDiamondOutputProtocol;

			// TimerStartInputPool uses the same -1 sentinel; the two cable harness pools and the
			// other timer start fields are copied as is.
			settings.TimerStartInputPool = thriftSettings.TimerStartInputPool != -1 ? thriftSettings.TimerStartInputPool : (int?)null;
			settings.TimerStartInputEnd = thriftSettings.TimerStartInputEnd;
			settings.TimerStartInputSpeedLightSegment = thriftSettings.TimerStartInputSpeedLightSegment;
			settings.NearEndCableHarnessPool = thriftSettings.NearEndCableHarnessPool;
			settings.FarEndCableHarnessPool = thriftSettings.FarEndCableHarnessPool;

			return settings;
		}

		/// <summary>
		/// CourseStatus on the wire must not be null; each entry goes through
		/// FromThriftCourseStatus.
		/// </summary>
		public static SystemCourseStatus FromThriftSystemCourseStatus(this ThriftSystemCourseStatus thriftStatus)
		{
			return new SystemCourseStatus()
			       {
				       MaxSimultaneousCourses = thriftStatus.MaxSimultaneousCourses,
				       CourseStatus = new System.Collections.ObjectModel.ObservableCollection<CourseStatus>(thriftStatus.CourseStatus.Select(s => s.FromThriftCourseStatus()))
			       };
		}

		/// <summary>
		/// Builds the team, then its athletes with the team as back-reference. team.Athletes must
		/// not be null, though individual null entries are allowed.
		/// </summary>
		public static Team FromThriftTeam(this ThriftTeam team, SwimMeet meet)
		{
			var newTeam = new Team
						  {
							  Id            = team.Id,
							  Abbreviation  = team.Abbreviation,
							  FullName      = team.FullName,
							  ShortName     = team.ShortName,
							  SwimMeetId    = team.MeetId,
							  SwimMeet      = meet,
						  };

			// Set after the initializer so that every athlete can point at newTeam.
			newTeam.Athletes  = new System.Collections.ObjectModel.ObservableCollection<Athlete>(team.Athletes.Select(a => a.FromThriftAthlete(newTeam)));
			return newTeam;
		}

		/// <summary>
		/// DevId is reinterpreted by number as a product type, without the FromThriftProductType
		/// switch. The three version strings are each wrapped in a SemanticVersion.
		/// </summary>
		public static VersionMismatch FromThriftVersionMismatch(this ThriftVersionMismatch thriftVersionMismatch)
		{
			return new VersionMismatch((ProductTypeGen7) (ushort)thriftVersionMismatch.DevId,
			                           new SemanticVersion(thriftVersionMismatch.ActualVersion),
			                           new SemanticVersion(thriftVersionMismatch.MinVersion),
			                           new SemanticVersion(thriftVersionMismatch.MaxVersion));
		}

		#endregion FromThrift Method

		#region ToThrift Method

		/// <summary>
		/// Returns null for a null athlete. The Team link is dropped; only TeamId is sent.
		/// </summary>
		public static ThriftAthlete ToThriftAthlete(this Athlete athlete)
		{
			if (athlete == null)
			{
				return null;
			}

			return new ThriftAthlete
				   {
					   Id                      = athlete.Id,
					   FamilyName              = athlete.FamilyName,
					   GivenName               = athlete.GivenName,
					   UseEastAsianNameOrder   = athlete.UseEastAsianNameOrder,
					   AthleteStatus           = athlete.AthleteStatus,
					   Gender                  = athlete.Gender,
					   TeamId                  = athlete.TeamId,
				   };
		}

		/// <summary>
		/// A null ConfigId is sent as 0, then narrowed to sbyte.
		/// </summary>
		public static ThriftCourseStatus ToThriftCourseStatus(this CourseStatus status)
		{
			return new ThriftCourseStatus
				   {
					   CourseId    = status.CourseId,
					   ConfigId    = (sbyte)(status.ConfigId ?? 0),
					   IsActive    = status.IsActive,
					   IsConnected = status.IsConnected
				   };
		}

		/// <summary>
		/// Sets one wire flag per node class with `is`, then fills each group of class-specific
		/// fields with an `as` cast. A node that is an instance of a derived class passes every
		/// test for the classes it derives from.
		/// </summary>
		public static ThriftGen7DeviceNode ToThriftDeviceNode(this Gen7DeviceNode devNode)
		{
			try
			{
				// FirmwareVersion is sent as its ToString text, or an empty string when null,
				// which FromThriftDeviceNode reads back as 0.0.0.0. DeviceId is narrowed to short;
				// the reader casts it back to ushort.
				var thriftNode = new ThriftGen7DeviceNode
								 {
									 DeviceId           = (short) devNode.DeviceId,
									 FirmwareVersion    = devNode.FirmwareVersion != null ? devNode.FirmwareVersion.ToString() : string.Empty,
									 ProductType        = devNode.ProductType,
									 SerialNumberList   = devNode.SerialNumberList?.ToArray(),
									 IsSerial           = devNode is Gen7DeviceNodeSerial,
									 IsHarness          = devNode is Gen7DeviceNodeSerialHarness,
									 IsConnect          = devNode is Gen7DeviceNodeSerialConnect
								 };

				// Any node the `as` cast accepts gets address, bus, owner, lane, end and the two
				// hardware version fields.
				var serial = devNode as Gen7DeviceNodeSerial;
				if (serial != null)
				{
					thriftNode.Address    = (sbyte) serial.Address;
					thriftNode.Bus        = (sbyte) serial.Bus;
					// A null owner becomes 255, which as sbyte is -1, the value
					// FromThriftDeviceNode maps back to null.
					thriftNode.CourseOwner = (sbyte) (serial.CourseOwner ?? (byte)255);
					// A null lane number is sent as -1, which the reader's serial branch turns
					// back into null.
					thriftNode.LaneNumber = (sbyte) (serial.LaneNumber ?? -1);
					thriftNode.HarnessEnd = serial.End;
					thriftNode.PcbVersion = serial.PCBVersion;
					thriftNode.HardwareBuildVersion = serial.HardwareBuildVersion;
				}

				// Harness fields are set in addition to the serial fields above, whenever the node
				// also converts to the harness class.
				var harness = devNode as Gen7DeviceNodeSerialHarness;
				if (harness != null)
				{
					// LaneCount is narrowed to sbyte.
					thriftNode.HarnessLaneCount  = (sbyte) harness.LaneCount;
					thriftNode.HarnessHasStart   = harness.HasStart;
					thriftNode.HarnessIsBackup   = harness.IsBackup;
				}

				var connect = devNode as Gen7DeviceNodeSerialConnect;
				if (connect != null)
				{
					thriftNode.IsPlugConnected  = connect.IsPlugConnected;
				}

				// Only the connected nodes' addresses are sent, not the nodes themselves.
				var connectedNodes = (devNode as Gen7DeviceNodeSerialConnect)?.ConnectedNodes;
				if (connectedNodes != null)
				{
					thriftNode.ConnectedNodes = connectedNodes.Select(n => n.Address).ToArray();
				}

				return thriftNode;
			}
			catch (System.Exception)
			{
				// `throw;` rethrows the caught exception with its original stack trace; the catch
				// adds no handling.
				throw;
			}
		}

		/// <summary>
		/// A null CAN address or bus becomes 255 and then sbyte -1. FromThriftFirmwareUpdateInfo
		/// has no sentinel check, so that value is read back as byte 255, not null. DeviceId is
		/// narrowed to short.
		/// </summary>
		public static ThriftFirmwareUpdateInfo ToThriftFirmwareUpdateKey(this FirmwareUpdateKey updateKey)
		{
			return new ThriftFirmwareUpdateInfo
				   {
					   DeviceId  = (short) updateKey.DeviceId,
					   Address   = (sbyte) (updateKey.CanAddress ?? 255),
					   Bus       = (sbyte) (updateKey.CanBus ?? 255)
				   };
		}

		/// <summary>
		/// Uses the switch in ToThriftProductType, so an unlisted product type throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static ThriftHardwareVersionInfo ToThriftHardwareVersionInfo(this HardwareVersionInfo info)
		{
			var thriftProductType = info.ProductType.ToThriftProductType();
			return new ThriftHardwareVersionInfo(info.DeviceId, thriftProductType, info.Version);
		}

		/// <summary>
		/// RelayAthletes are always sent and must not be null. Splits are added only when
		/// includeSplits is set, and then lane.SplitTimes must not be null.
		/// </summary>
		public static ThriftLane ToThriftLane(this Lane lane, bool includeSplits)
		{
			// LaneNumber is narrowed to sbyte, so it must stay within -128..127. A null
			// PointsScored is sent as double.MinValue, the value FromThriftLane tests for. The
			// nullable ints are sent as Int32.MinValue.
			var thriftLane = new ThriftLane
							 {
								 Id                      = lane.Id,
								 LaneNumber              = (sbyte)lane.LaneNumber,
								 PointsScored            = lane.PointsScored.HasValue ? (double)lane.PointsScored.Value : double.MinValue,
								 SwimHeatId              = lane.SwimHeatId,
								 RelayAthletes           = lane.RelayAthletes.Select(r => r.ToThriftRelayAthlete()).ToList(),
								 DiscardBackupATime      = lane.DiscardBackupATime,
								 DiscardBackupBTime      = lane.DiscardBackupBTime,
								 DiscardBackupCTime      = lane.DiscardBackupCTime,
								 IsActive                = lane.IsActive,
								 IsDisqualified          = lane.IsDisqualified,
								 IsExhibition            = lane.IsExhibition,
								 IsNoShow                = lane.IsNoShow,
								 LengthsRequired         = lane.LengthsRequired,
								 PlaceInHeatNumber       = lane.PlaceInHeatNumber ?? Int32.MinValue,
								 LaneOffReason           = lane.LaneOffReason,
								 IsTurnedOff             = lane.IsTurnedOff,
								 AthleteStatus           = lane.AthleteStatus,
								 AthleteId               = lane.AthleteId ?? Int32.MinValue,
								 PlaceInEvent            = lane.PlaceInEvent ?? Int32.MinValue,
								 DiscardWatchATime       = lane.DiscardWatchATime,
								 DiscardWatchBTime       = lane.DiscardWatchBTime,
								 DiscardWatchCTime       = lane.DiscardWatchCTime,
								 IsManualBackupATime     = lane.IsManualBackupATime,
								 IsManualBackupBTime     = lane.IsManualBackupBTime,
								 IsManualBackupCTime     = lane.IsManualBackupCTime,
								 IsManualStartReaction   = lane.IsManualStartReaction,
								 IsManualOfficialFinishTime = lane.IsManaualFinishTime,
								 IsPromotedBackupTime    = lane.IsPromotedBackupTime
							 };
			// Splits are sent in slim form, which adds pad, relay, lap and subtractive times
			// computed from each split.
			if (includeSplits)
			{
				thriftLane.SplitTimes     = lane.SplitTimes.Select(s => s.ToThriftSplitTimeSlim()).ToList();
			}

			return thriftLane;
		}

		/// <summary>
		/// Reverse of FromThriftLaneInputDetectionStatus, with the same field name pairs; Address
		/// is narrowed to sbyte.
		/// </summary>
		public static ThriftLaneInputDetectionStatus ToThriftLaneInputDetectionStatus(this LaneInputDetectionStatus status)
		{
			return new ThriftLaneInputDetectionStatus
				   {
					   LaneNumber = status.LaneNumber,
					   EventEnd = status.End,
					   DetectedPadType = status.DetectedPadInputType,
					   DetectedButtonAType = status.DetectedButtonAInputType,
					   DetectedButtonBType = status.DetectedButtonBInputType,
					   DetectedButtonCType = status.DetectedButtonCInputType,
					   DetectedRelayType = status.DetectedRelayInputType,
					   DetectedStartType = status.DetectedStartInputType,
					   Address = (sbyte)status.Address
				   };
		}

		/// <summary>
		/// The wire constructor takes meet, session, race number, event, heat, success, race id,
		/// which differs from LogReplayComplete's own order. MeetId is cast to int.
		/// </summary>
		public static ThriftLogReplayComplete ToThriftLogReplayComplete(this LogReplayComplete replayInfo)
		{
			return new ThriftLogReplayComplete((int) replayInfo.MeetId, replayInfo.SessionId, replayInfo.RaceNumber, replayInfo.EventNumber, replayInfo.HeatNumber, replayInfo.Success, replayInfo.RaceId);
		}

		/// <summary>
		/// Every missing reading is sent as its sentinel: double.MinValue for the double values and
		/// int.MinValue for the raw charge.
		/// </summary>
		public static ThriftPowerState ToThriftPowerState(this PowerStateChangedEventInfo powerStateChangedEventInfo)
		{
			// Capacity uses `??` while the others use HasValue; both give the same result.
			return new ThriftPowerState
				   {
					   IsOnExternalPower    = powerStateChangedEventInfo.IsOnExternalPower,
					   IsCharging           = powerStateChangedEventInfo.IsCharging,
					   BatteryPercent       = powerStateChangedEventInfo.BatteryPercent,
					   Voltage              = powerStateChangedEventInfo.Voltage.HasValue ? powerStateChangedEventInfo.Voltage.Value : double.MinValue,
					   Current              = powerStateChangedEventInfo.Current.HasValue ? powerStateChangedEventInfo.Current.Value : double.MinValue,
					   RawCharge            = powerStateChangedEventInfo.Charge.HasValue ? powerStateChangedEventInfo.Charge.Value : int.MinValue,
					   Temperature          = powerStateChangedEventInfo.Temperature.HasValue ? powerStateChangedEventInfo.Temperature.Value : double.MinValue,
					   Capacity             = powerStateChangedEventInfo.Capacity ?? double.MinValue
				   };
		}

		/// <summary>
		/// Reverse of FromThriftProductionLogData, copying the same fifteen fields by name.
		/// </summary>
		public static ThriftProductionLogData ToThriftProductionLogData(this ProductionLogData logData)
		{
			return new ThriftProductionLogData
				   {
					   WiFiMacAddress = logData.WiFiMacAddress,
					   EthernetMacAddress = logData.EthernetMacAddress,
					   BluetoothMacAddress = logData.BluetoothMacAddress,
					   TimingControllerHardwareRev = logData.TimingControllerHardwareRev,
					   TimingControllerSerialNumber = logData.TimingControllerSerialNumber,
					   ScoreboardControllerHardwareRev = logData.ScoreboardControllerHardwareRev,
					   ScoreboardControllerSerialNumber = logData.ScoreboardControllerSerialNumber,
					   PowerControllerHardwareRev = logData.PowerControllerHardwareRev,
					   TrdxHardwareRev = logData.TrdxHardwareRev,
					   TrdxSerialNumber = logData.TrdxSerialNumber,
					   XBeeMacAddress = logData.XBeeMacAddress,
					   XBeeFirmwareRev = logData.XBeeFirmwareRev,
					   XBeeHardwareRev = logData.XBeeHardwareRev,
					   SataModelNumber = logData.SataModelNumber,
					   SataSerialNumber = logData.SataSerialNumber,
				   };
		}

		/// <summary>
		/// Translates by member name; several Gen7 ids have no Thrift counterpart and are all sent
		/// as None.
		/// </summary>
		public static ThriftProductType ToThriftProductType(this ProductTypeGen7 info)
		{
			switch (info)
			{
				// Id_Invalid maps to None, and so do the eight ids below; FromThriftProductType
				// turns None back into Id_Invalid only.
				case ProductTypeGen7.Id_Invalid:
					return ThriftProductType.None;
				case ProductTypeGen7.Id_TitaniumDeck:
					return ThriftProductType.TitaniumDeckplate;
				case ProductTypeGen7.Id_StartWall:
					return ThriftProductType.StartWallPlate;
				case ProductTypeGen7.Id_StartDeck:
					return ThriftProductType.StartDeckPlate;
				case ProductTypeGen7.Id_QuickConnectHub:
					return ThriftProductType.QuickConnectHub;
				case ProductTypeGen7.Id_LaneHarnessPrimaryLow:
					return ThriftProductType.LaneHarnessPrimaryLow;
				case ProductTypeGen7.Id_LaneHarnessPrimaryHigh:
					return ThriftProductType.LaneHarnessPrimaryHigh;
				case ProductTypeGen7.Id_LaneHarnessBackupLow:
					return ThriftProductType.LaneHarnessBackupLow;
				case ProductTypeGen7.Id_LaneHarnessBackupHigh:
					return ThriftProductType.LaneHarnessBackupHigh;
				case ProductTypeGen7.Id_QuickConnectWall:
					return ThriftProductType.QuickConnectWallPlate;
				case ProductTypeGen7.Id_QuickConnectDeck:
					return ThriftProductType.QuickConnectDeckPlate;
				case ProductTypeGen7.Id_TimerWall:
					return ThriftProductType.TimerWallPlate;
				case ProductTypeGen7.Id_TimerDeck:
					return ThriftProductType.TimerDeckPlate;
				case ProductTypeGen7.Id_BulkheadWall:
					return ThriftProductType.BulkheadWallPlate;
				case ProductTypeGen7.Id_BulkheadDeck:
					return ThriftProductType.BulkheadDeckPlate;
				case ProductTypeGen7.Id_ScoreboardWall:
					return ThriftProductType.ScoreboardWallPlate;
				case ProductTypeGen7.Id_ScoreboardDeck:
					return ThriftProductType.ScoreboardDeckPlate;
				case ProductTypeGen7.Id_ScoreboardController:
					return ThriftProductType.ScoreboardController;
				case ProductTypeGen7.Id_PowerController:
					return ThriftProductType.PowerController;
				case ProductTypeGen7.Id_TimingController:
					return ThriftProductType.TimingController;
				case ProductTypeGen7.Id_ScoreboardDataCommands:
					return ThriftProductType.ScoreboardDataCommands;
				case ProductTypeGen7.Id_ScoreboardAPassthrough:
					return ThriftProductType.ScoreboardAPassthrough;
				case ProductTypeGen7.Id_ScoreboardBPassthrough:
					return ThriftProductType.ScoreboardBPassthrough;
				case ProductTypeGen7.Id_ScoreboardCPassthrough:
					return ThriftProductType.ScoreboardCPassthrough;
				case ProductTypeGen7.Id_WirelessCommands:
					return ThriftProductType.WirelessCommands;
				case ProductTypeGen7.Id_TimerSweepLed:
					return ThriftProductType.TimerSweepLed;
				case ProductTypeGen7.Id_GenericBackplane:
					return ThriftProductType.LegacyBackplane;
				case ProductTypeGen7.Id_BackplaneA:
					return ThriftProductType.LegacyBackplaneA;
				case ProductTypeGen7.Id_BackplaneB:
					return ThriftProductType.LegacyBackplaneB;
				case ProductTypeGen7.Id_BackplaneC:
					return ThriftProductType.LegacyBackplaneC;
				case ProductTypeGen7.Id_BackplaneD:
					return ThriftProductType.LegacyBackplaneD;
				case ProductTypeGen7.Id_BackplaneE:
					return ThriftProductType.LegacyBackplaneE;
				case ProductTypeGen7.Id_Backplane:
					return ThriftProductType.SerialBackplane;
				case ProductTypeGen7.Id_TimerServerDevice:
					return ThriftProductType.TimerServer;
				// These eight ids (pace clock, software, presenter and five Gen7 module ids) all
				// become None and come back as Id_Invalid.
				case ProductTypeGen7.Id_PaceClock:
					return ThriftProductType.None;
				case ProductTypeGen7.Id_Software:
					return ThriftProductType.None;
				case ProductTypeGen7.Id_Presenter:
					return ThriftProductType.None;
				case ProductTypeGen7.Id_Gen7Sia:
					return ThriftProductType.None;
				case ProductTypeGen7.Id_Gen7Ucm:
					return ThriftProductType.None;
				case ProductTypeGen7.Id_Gen7Ota:
					return ThriftProductType.None;
				case ProductTypeGen7.Id_Gen7Vex:
					return ThriftProductType.None;
				case ProductTypeGen7.Id_Gen7Gfx:
					return ThriftProductType.None;
				// Any id not listed above throws ArgumentOutOfRangeException carrying that id.
				default:
					throw new ArgumentOutOfRangeException(nameof(info), info, null);
			}
		}

		/// <summary>
		/// The meet link is not sent; FromThriftRecordTag takes it as a separate argument.
		/// </summary>
		public static ThriftRecordTag ToThriftRecordTag(this RecordTag recordTag)
		{
			return new ThriftRecordTag
				   {
					   Id                   = recordTag.Id,
					   Code                 = recordTag.Code,
					   IsTimeStandard       = recordTag.IsTimeStandard,
					   UsedForScoreboard    = recordTag.UsedForScoreboard,
					   Order                = recordTag.Order,
				   };
		}

		/// <summary>
		/// A null Time is sent as Int64.MinValue, which FromThriftRecordTime maps back to null;
		/// otherwise the tick count is sent.
		/// </summary>
		public static ThriftRecordTime ToThriftRecordTime(this RecordTime recordTime)
		{
			return new ThriftRecordTime
				   {
					   Id                   = recordTime.Id,
					   Code                 = recordTime.Code,
					   HolderName           = recordTime.HolderName,
					   HolderTeam           = recordTime.HolderTeam,
					   SwimEventId          = recordTime.SwimEventId,
					   IsTimeStandard       = recordTime.IsTimeStandard,
					   UsedForScoreboard    = recordTime.UsedForScoreboard,
					   Order                = recordTime.Order,
					   Time                 = recordTime.Time?.Ticks ?? Int64.MinValue
				   };
		}

		/// <summary>
		/// Null AthleteId or LaneId becomes int.MinValue; the Lane object link itself is not sent.
		/// </summary>
		public static ThriftRelayAthlete ToThriftRelayAthlete(this RelayAthlete relayAthlete)
		{
			return new ThriftRelayAthlete
				   {
					   Id                  = relayAthlete.Id,
					   AthleteId           = relayAthlete.AthleteId ?? int.MinValue,
					   ExchangePosition    = relayAthlete.ExchangePosition,
					   LaneId              = relayAthlete.LaneId ?? int.MinValue
				   };
		}

		/// <summary>
		/// Channel and dynamic flag go through the wire constructor. A null MappedModule is sent as
		/// -1, and Description is not sent.
		/// </summary>
		public static ThriftScoreboardMapping ToThriftScoreboardMapping(this ScoreboardMapping mapping)
		{
			return new ThriftScoreboardMapping(mapping.ChannelNumber, mapping.IsDynamicModule)
				   {
					   MappedModule     = mapping.MappedModule ?? -1,
					   Id               = mapping.Id
				   };
		}

		/// <summary>
		/// Lane number, message type, new value and state go through the constructor; course id and
		/// address are set afterwards. All numeric values are narrowed to sbyte.
		/// </summary>
		public static ThriftAdcStreamInfo ToThriftSerialAdcStreamInfo(this AdcStreamValuesEventInfo valuesInfo)
		{
			return new ThriftAdcStreamInfo((sbyte) valuesInfo.LaneNumber, valuesInfo.MessageType, (sbyte) valuesInfo.NewValue, valuesInfo.State)
				   {
					   CourseId  = (sbyte) valuesInfo.CourseId,
					   Address    = (sbyte) valuesInfo.Address
				   };
		}

		/// <summary>
		/// MappingErrors must not be null. A null AssignedCourseId is sent as 0, and the segment
		/// ids are narrowed to sbyte.
		/// </summary>
		public static ThriftSerialCourseInfo ToThriftSerialCourseInfo(this CourseMapping mapping)
		{
			var thiftCourseInfo      = new ThriftSerialCourseInfo
									   {
										   Id = mapping.Id,
										   CourseName               = mapping.CourseName,
										   NearEndSegmentId         = (sbyte)mapping.NearEndSegmentId,
										   FarEndSegmentId          = (sbyte)mapping.FarEndSegmentId,
										   IsCurrentlyAllowed       = mapping.IsValidUnderCurrentConfig,
										   LaneCount                = mapping.LaneCount,
										   IsAllowedButIncomplete   = mapping.IsMissingFarEnd,
										   MappingErrors            = mapping.MappingErrors.Select(m => new ThriftCourseMappingError(m.ErrorDescription)).ToList(),
										   AssignedCourseId         = mapping.AssignedCourseId ?? 0,
									   };
			return thiftCourseInfo;
		}

		/// <summary>
		/// Sends only id, name and bulkhead flag.
		/// </summary>
		public static ThriftSerialSegment ToThriftSerialSegment(this Gen7SerialSegment segment)
		{
			return new ThriftSerialSegment()
				   {
					   Id = segment.Id,
					   SegmentName = segment.SegmentName,
					   IsBulkhead = segment.IsBulkhead
				   };
		}

		/// <summary>
		/// Events must not be null. Settings may be null here, in which case the wire Settings is
		/// null; FromThriftSession needs it to be present.
		/// </summary>
		public static ThriftSession ToThriftSession(this Session session)
		{
			// Each event is sent through ToThriftSwimEvent, which sends its heats without lanes. A
			// null StartTime is sent as long.MinValue.
			var thriftSession = new ThriftSession
								{
									Id                           = session.Id,
									AlwaysOffLanesString         = session.AlwaysOffLanesString,
									FirstLane                    = session.FirstLane,
									LaneMapping                  = session.LaneMapping,
									FarEndLaneMapping            = session.FarEndLaneMapping,
									LanesInPool                  = session.LanesInPool,
									PoolLength                   = session.PoolLength,
									PoolUnit                     = session.PoolUnit,
									SessionNumber                = session.SessionNumber,
									StartDate                    = session.StartTime?.Ticks ?? long.MinValue,
									Tag                          = session.Tag,
									SwimMeetId                   = session.SwimMeetId,
									SwimEvents                   = session.Events.Select(e => e.ToThriftSwimEvent()).ToList(),
									Settings                     = session.Settings?.ToThriftSessionSpecificSettings(),
									SerialCourseConfigIdsString  = session.SerialCourseConfigIdsString
								};
			return thriftSession;
		}

		/// <summary>
		/// Same wire shape as ToThriftScoreboardMapping, with the -1 sentinel for no module.
		/// </summary>
		public static ThriftScoreboardMapping ToThriftSessionSpecificScoreboardMapping(this SessionSpecificScoreboardMapping mapping)
		{
			return new ThriftScoreboardMapping(mapping.ChannelNumber, mapping.IsDynamicModule)
				   {
					   MappedModule     = mapping.MappedModule ?? -1,
					   Id               = mapping.Id
				   };
		}

		/// <summary>
		/// Reverse of FromThriftSessionSpecificSettings: durations go out as tick counts, and
		/// NearEndLaneMapping goes out as the wire LaneMapping. SessionId is taken from the Session
		/// link (0 when it is null), not from the settings' own SessionId.
		/// </summary>
		public static ThriftSessionSpecificSettings ToThriftSessionSpecificSettings(this SessionSpecificSettings settings)
		{
			// ScoreboardMappings must not be null.
			var thriftSettings = new ThriftSessionSpecificSettings()
								 {
									 AlwaysOffLanesString = settings.AlwaysOffLanesString,
									 FirstLane = settings.FirstLane,
									 LaneMapping = settings.NearEndLaneMapping,
									 FarEndLaneMapping = settings.FarEndLaneMapping,
									 LanesInPool = settings.LanesInPool,
									 PoolLength = settings.PoolLength,
									 PoolUnit = settings.PoolUnit,
									 TimingResolution = settings.TimingResolution,
									 PadDelayAtStart = settings.PadDelayAtStart.Ticks ,
									 NearEndPadDelay = settings.NearEndPadDelay.Ticks ,
									 FarEndPadDelay = settings.FarEndPadDelay.Ticks,
									 RelayJudgingInterval = settings.RelayJudgingInterval.Ticks ,
									 BackupComparisonInterval = settings.BackupComparisonInterval.Ticks ,
									 BackupButtonAdjustment = settings.BackupButtonAdjustment.Ticks ,
									 NearEndPrimaryFinish = settings.NearEndPrimaryFinish,
									 FarEndPrimaryFinish = settings.FarEndPrimaryFinish,
									 NearEndRelayJudgingDevice = settings.NearEndRelayJudgingDevice,
									 FarEndRelayJudgingDevice = settings.FarEndRelayJudgingDevice,
									 OddLengthRaceStartEnd = settings.OddLengthRaceStartEnd,
									 EvenLengthRaceStartEnd = settings.EvenLengthRaceStartEnd,
									 RecordBackupSplits = settings.RecordBackupSplits,
									 PromoteInputsFarEnd = settings.PromoteInputsFarEnd,
									 PromoteInputsNearEnd = settings.PromoteInputsNearEnd,
									 SplitDisplayTime1 = settings.SplitDisplayTime1.Ticks ,
									 SplitDisplayTime2 = settings.SplitDisplayTime2.Ticks ,
									 PostIntermediatePlaces = settings.PostIntermediatePlaces,
									 ScoreboardSplits = settings.ScoreboardSplits,
									 ShowStartReactionTimes = settings.ShowStartReactionTimes,
									 AutomaticallyAdjustLaneMalfunction = settings.AutomaticallyAdjustLaneMalfunction,
									 Mappings = settings.ScoreboardMappings.Select(m => m.ToThriftSessionSpecificScoreboardMapping()).ToList(),
									 DisableStartReactionForBackstroke = settings.DisableStartReactionForBackstroke,
									 ClearLanesOnNextRace = settings.ClearLanesOnNextRace,
									 EmulateTenLaneNumber = settings.EmulateTenLaneNumber,
									 LengthsCountDirection = settings.LengthsCountDirection,
									 ModuleOrder = settings.ModuleOrder,
									 ModulesUsed = settings.ModulesUsed,
									 Use24HourClock = settings.Use24HourClock,
									 ShowSecondsOnTimeOfDay = settings.ShowSecondsOnTimeOfDay,
									 NameCasing = settings.NameCasing,
									 NameFormat = settings.NameFormat,
									 RecordFlag = settings.RecordFlag,
									 ScoreboardIntensity = settings.ScoreboardIntensity,
									 ScoreboardPhasingTime = settings.ScoreboardPhasingTime.Ticks ,
									 SessionId = settings.Session?.Id ?? 0,
									 ScoreboardPhasingEnabled = settings.ScoreboardPhasingEnabled,
									 ScoreboardSingleLineStepTime = settings.ScoreboardSingleLineStepTime.Ticks ,
									 ScoreboardSingleLineIncludePlaceOrder = settings.ScoreboardSingleLineIncludePlaceOrder,
									 ScoreboardSingleLineStepCount = settings.ScoreboardSingleLineStepCount,
									 ScoreboardSingleLineListString = settings.ScoreboardSingleLineModuleListString,
									 NearEndCableHarnessLaneMapping = settings.NearEndCableHarnessLaneMapping,
									 FarEndCableHarnessLaneMapping = settings.FarEndCableHarnessLaneMapping,
									 OnlyUseBackstrokeStartReactionForBackstrokeEvents = settings.OnlyUseBackstrokeStartReactionForBackstrokeEvents,
							         MissedTouchWarning = settings.MissedTouchWarning,
									 NearEndAdvancedLaneMappingString = settings.NearEndAdvancedLaneMappingString,
							         FarEndAdvancedLaneMappingString = settings.FarEndAdvancedLaneMappingString
								 };
			return thriftSettings;
		}

		/// <summary>
		/// Every nullable time, including the five Original... values, is sent as its tick count or
		/// Int64.MinValue. SplitAddTime is always sent as ticks, and the nullable ints use
		/// int.MinValue.
		/// </summary>
		public static ThriftSplitTime ToThriftSplitTime(this SplitTime splitTime)
		{
			var thriftSplitTime  = new ThriftSplitTime()
								   {
									   Id                   = splitTime.Id,
									   PadTime              = splitTime.PadTime?.Ticks ?? long.MinValue,
									   SubtractiveTime      = splitTime.SubtractiveTime?.Ticks ?? long.MinValue,
									   RelayTime            = splitTime.RelayTime?.Ticks ?? Int64.MinValue,
									   BackupATime          = splitTime.BackupATime?.Ticks ?? Int64.MinValue,
									   BackupBTime          = splitTime.BackupBTime?.Ticks ?? Int64.MinValue,
									   BackupCTime          = splitTime.BackupCTime?.Ticks ?? Int64.MinValue,
									   Length               = splitTime.Length,
									   PreviousSplitId      = splitTime.PreviousSplitId ?? int.MinValue,
									   IsManualPadTime      = splitTime.IsManualPadTime,
									   IsManualRelayTime    = splitTime.IsManualRelayTime,
									   IsManualBackupATime  = splitTime.IsManualBackupATime,
									   IsManualBackupBTime  = splitTime.IsManualBackupBTime,
									   IsManualBackupCTime  = splitTime.IsManualBackupCTime,
									   OriginalPadTime      = splitTime.OriginalPadTime?.Ticks ?? Int64.MinValue,
									   OriginalRelayTime    = splitTime.OriginalRelayTime?.Ticks ?? Int64.MinValue,
									   OriginalBackupATime  = splitTime.OriginalBackupATime?.Ticks ?? Int64.MinValue,
									   OriginalBackupBTime  = splitTime.OriginalBackupBTime?.Ticks ?? Int64.MinValue,
									   OriginalBackupCTime  = splitTime.OriginalBackupCTime?.Ticks ?? Int64.MinValue,
			                           Index                = splitTime.Index ?? int.MinValue,
									   SplitAddTime         = splitTime.SplitAddTime.Ticks,
									   IsDummy              = splitTime.IsDummy,
									   DisregardThisSplit   = splitTime.DisregardThisSplit,
									   LaneId               = splitTime.LaneId ?? int.MinValue
								   };

			return thriftSplitTime;
		}

		/// <summary>
		/// The slim wire form sent with each lane; it also carries the lap time, which is computed
		/// here and not stored on SplitTime.
		/// </summary>
		public static ThriftSplitTimeSlim ToThriftSplitTimeSlim(this SplitTime splitTime)
		{
			// The lap time is this split's pad time minus the previous split's pad time; for
			// example, 300,000,000 − 145,000,000 = 155,000,000 ticks (15.5 s). If either value or
			// the previous split is missing, the lifted subtraction yields null, which is sent as
			// Int64.MinValue.
			var thriftSplitTime = new ThriftSplitTimeSlim()
								  {
				                      PadTime            = splitTime.PadTime?.Ticks ?? Int64.MinValue,
				                      RelayTime          = splitTime.RelayTime?.Ticks ?? Int64.MinValue,
									  Length             = splitTime.Length,
				                      LapTime            = (splitTime.PadTime?.Ticks - splitTime.PreviousSplit?.PadTime?.Ticks) ?? Int64.MinValue,
				                      Index              = splitTime.Index ?? int.MinValue,
				                      IsDummy            = splitTime.IsDummy,
									  DisregardThisSplit = splitTime.DisregardThisSplit,
				                      SubtractiveTime    = splitTime.SubtractiveTime?.Ticks ?? Int64.MinValue
							      };

			return thriftSplitTime;
		}

		/// <summary>
		/// A null record time is sent as 0 ticks, not as a sentinel, so the reader gets
		/// TimeSpan.Zero. A null Lanes list is sent as null.
		/// </summary>
		public static ThriftStartList ToThriftStartList(this StartList startList)
		{
			var thriftStartList = new ThriftStartList()
								  {
									  EventNumber = startList.EventNumber,
									  HeatNumber = startList.HeatNumber,
									  RecordTime1 = startList.RecordTime1?.Ticks ?? 0,
									  RecordTime2 = startList.RecordTime2?.Ticks ?? 0,
									  EventTitle = startList.EventTitle,
									  SessionId = startList.SessionId,
									  Lanes = startList.Lanes?.Select(l => l.ToThriftStartListLane()).ToList()
								  };
			return thriftStartList;
		}

		/// <summary>
		/// Plain copy of one start list entry, the reverse of FromThriftStartListLane.
		/// </summary>
		public static ThriftStartListLane ToThriftStartListLane(this StartListLane lane)
		{
			var thriftStartListLane = new ThriftStartListLane()
									  {
										  LaneNumber = lane.LaneNumber,
										  LastName = lane.LastName,
										  FirstName = lane.FirstName,
										  Team = lane.Team,
										  Age = lane.Age
									  };
			return thriftStartListLane;
		}

		/// <summary>
		/// RecordTimes and Heats must not be null. Each heat is sent with includeLanes false, so no
		/// lanes or splits travel with an event.
		/// </summary>
		public static ThriftSwimEvent ToThriftSwimEvent(this SwimEvent swimEvent)
		{
			var thriftSwimEvent  = new ThriftSwimEvent
								   {
									   Id                       = swimEvent.Id,
									   SessionId                = swimEvent.SessionId,
									   CustomAgeGroupString     = swimEvent.CustomAgeGroupString,
									   CustomString             = swimEvent.CustomString,
									   Distance                 = swimEvent.Distance,
									   EventNumber              = swimEvent.EventNumber,
									   Gender                   = swimEvent.Gender,
									   IsCustom                 = swimEvent.IsCustom,
									   IsRelay                  = swimEvent.IsRelay,
									   LowerAge                 = swimEvent.LowerAge ?? int.MinValue,
									   NumberOfRelaySwimmers    = swimEvent.NumberOfRelaySwimmers,
									   Order                    = swimEvent.Order,
									   PoolLength               = swimEvent.PoolLength,
									   PoolUnit                 = swimEvent.PoolUnit,
									   RaceOptions              = swimEvent.RaceOptions,
									   Round                    = swimEvent.Round,
									   Stroke                   = swimEvent.Stroke,
									   Tag                      = swimEvent.Tag,
									   UpperAge                 = swimEvent.UpperAge ?? int.MinValue,
									   RecordTimes              = swimEvent.RecordTimes.Select(r => r.ToThriftRecordTime()).ToList(),
			                           EventStatus              = swimEvent.EventStatus,
									   Heats                    = swimEvent.Heats.Select(h => h.ToThriftSwimHeat(false, false)).ToList(),
			                           StartEnd                 = swimEvent.StartEnd
								   };

			return thriftSwimEvent;
		}

		/// <summary>
		/// includeSplits only takes effect when includeLanes is true, since splits ride inside
		/// lanes.
		/// </summary>
		public static ThriftSwimHeat ToThriftSwimHeat(this SwimHeat swimHeat, bool includeLanes, bool includeSplits)
		{
			// A null StartTime and null ages become Int64.MinValue and int.MinValue; the two
			// durations are always sent as plain ticks.
			var thriftSwimHeat  = new ThriftSwimHeat
								  {
									  Id                       = swimHeat.Id,
									  SwimEventId              = swimHeat.SwimEventId,
									  HeatNumber               = swimHeat.HeatNumber,
									  PoolUnit                 = swimHeat.PoolUnit,
									  PoolLength               = swimHeat.PoolLength,
									  StartDate                = swimHeat.StartTime?.Ticks ?? Int64.MinValue,
									  BackupTimeAdjustment     = swimHeat.BackupTimeAdjustment.Ticks,
									  Distance                 = swimHeat.Distance,
									  FalseStart               = swimHeat.FalseStart,
									  FirstLane                = swimHeat.FirstLane,
									  IsFinished               = swimHeat.IsFinished,
									  IsRelay                  = swimHeat.IsRelay,
									  IsRunning                = swimHeat.IsRunning,
									  RaceNumber               = swimHeat.RaceNumber,
									  RaceOptions              = swimHeat.RaceOptions,
									  TimingResolution         = swimHeat.TimingResolution,
									  CustomString             = swimHeat.CustomString,
									  CustomAgeGroupString     = swimHeat.CustomAgeGroupString,
									  EventTag                 = swimHeat.EventTag,
									  Gender                   = swimHeat.Gender,
									  IsCustom                 = swimHeat.IsCustom,
									  LowerAge                 = swimHeat.LowerAge ?? int.MinValue,
									  UpperAge                 = swimHeat.UpperAge ?? int.MinValue,
									  NumberOfRelaySwimmers    = swimHeat.NumberOfRelaySwimmers,
				                      Round                    = swimHeat.Round,
									  Stroke                   = swimHeat.Stroke,
				                      HeatStatus               = swimHeat.HeatStatus,
				                      StartEnd                 = swimHeat.StartEnd,
				                      FinishEnd                = swimHeat.FinishEnd,
				                      BackupComparisonInterval = swimHeat.BackupComparisonInterval.Ticks
			                      };

			// swimHeat.Lanes must not be null when includeLanes is set.
			if (includeLanes)
			{
				thriftSwimHeat.Lanes   = swimHeat.Lanes.Select(l => l.ToThriftLane(includeSplits)).ToList();
			}
			return thriftSwimHeat;
		}

		/// <summary>
		/// Sends the whole meet tree: record tags, then sessions with their events and heats
		/// (without lanes). RecordTags and Sessions must not be null.
		/// </summary>
		public static ThriftSwimMeet ToThriftSwimMeet(this SwimMeet swimMeet)
		{
			// Null StartDate or EndDate becomes Int64.MinValue.
			var thriftSwimMeet  = new ThriftSwimMeet
								  {
									  Id                              = swimMeet.Id,
									  IsArchived                      = swimMeet.IsArchived,
									  StartDate                       = swimMeet.StartDate?.Ticks ?? Int64.MinValue,
									  EndDate                         = swimMeet.EndDate?.Ticks ?? Int64.MinValue,
									  Host                            = swimMeet.Host,
									  HowManyIndividualPlacesToScore  = swimMeet.HowManyIndividualPlacesToScore,
									  HowManyRelayPlacesToScore       = swimMeet.HowManyRelayPlacesToScore,
									  HowManyToScorePerTeam           = swimMeet.HowManyToScorePerTeam,
									  IndividualPointsString          = swimMeet.IndividualPointsString,
									  Location                        = swimMeet.Location,
									  RecordTags                      = swimMeet.RecordTags.Select(s => s.ToThriftRecordTag()).ToList(),
									  RelayPointsString               = swimMeet.RelayPointsString,
									  Title                           = swimMeet.Title,
									  GoverningBody                   = swimMeet.GoverningBody,
									  Sessions                        = swimMeet.Sessions.Select(s => s.ToThriftSession()).ToList()
								  };

			return thriftSwimMeet;
		}

		/// <summary>
		/// Reverse of FromThriftSwimmingSettings. ScoreboardMappings must not be null, and the
		/// wireless channel, PAN and beeper volume are narrowed to sbyte.
		/// </summary>
		public static ThriftSwimmingSettings ToThriftSwimmingSettings(this SwimmingSettings settings)
		{
			var thriftSettings = new ThriftSwimmingSettings
								 {
									 BackupButtonAdjustment               = settings.BackupButtonAdjustment.Ticks,
									 BackupComparisonInterval             = settings.BackupComparisonInterval.Ticks,
									 ClearLanesOnNextRace                 = settings.ClearLanesOnNextRace,
									 DefaultPoolUnit                      = settings.DefaultPoolUnit,
									 DefaultAlwaysOffLanesString          = settings.DefaultAlwaysOffLanesString,
									 DefaultFirstLane                     = settings.DefaultFirstLane,
									 DefaultLaneMapping                   = settings.DefaultLaneMapping,
									 DefaultLanesInPool                   = settings.DefaultLanesInPool,
									 DefaultPoolLength                    = settings.DefaultPoolLength,
									 EmulateTenLaneNumber                 = settings.EmulateTenLaneNumber,
									 EvenLengthRaceStartEnd               = settings.EvenLengthRaceStartEnd,
									 FarEndPadDelay                       = settings.FarEndPadDelay.Ticks,
									 FarEndPrimaryFinish                  = settings.FarEndPrimaryFinish,
									 FarEndRelayJudgingDevice             = settings.FarEndRelayJudgingDevice,
								     LengthsCountDirection                = settings.LengthsCountDirection,
									 TimingResolution                     = settings.TimingResolution,
									 ModuleOrder                          = settings.ModuleOrder,
									 ModulesUsed                          = settings.ModulesUsed,
									 NameCasing                           = settings.NameCasing,
									 NameFormat                           = settings.NameFormat,
									 NearEndPadDelay                      = settings.NearEndPadDelay.Ticks,
									 NearEndPrimaryFinish                 = settings.NearEndPrimaryFinish,
									 NearEndRelayJudgingDevice            = settings.NearEndRelayJudgingDevice,
									 OddLengthRaceStartEnd                = settings.OddLengthRaceStartEnd,
									 PadDelayAtStart                      = settings.PadDelayAtStart.Ticks,
									 PaperSize                            = settings.PaperSize,
									 PostIntermediatePlaces               = settings.PostIntermediatePlaces,
									 PrintSponsorMessage                  = settings.PrintSponsorMessage,
									 PromoteInputsFarEnd                  = settings.PromoteInputsFarEnd,
									 PromoteInputsNearEnd                 = settings.PromoteInputsNearEnd,
									 RecordBackupSplits                   = settings.RecordBackupSplits,
									 RecordFlag                           = settings.RecordFlag,
									 RelayJudgingInterval                 = settings.RelayJudgingInterval.Ticks,
									 ScoreboardIntensity                  = settings.ScoreboardIntensity,
									 ScoreboardSplits                     = settings.ScoreboardSplits,
									 ShowStartReactionTimes               = settings.ShowStartReactionTimes,
									 SplitDisplayTime1                    = settings.SplitDisplayTime1.Ticks,
									 SplitDisplayTime2                    = settings.SplitDisplayTime2.Ticks,
									 GoverningBody                        = settings.GoverningBody,
									 AutomaticallyAdjustLaneMalfunction   = settings.AutomaticallyAdjustLaneMalfunction,
									 Mappings                             = settings.ScoreboardMappings.Select(m => m.ToThriftScoreboardMapping()).ToList(),
									 WirelessChannel                      = (sbyte) settings.WirelessChannel,
									 WirelessPan                          = (sbyte) settings.WirelessPan,
									 EnableWireless                       = settings.EnableWireless,
									 BeeperVolume                         = (sbyte) settings.BeeperVolume,
									 Use24HourClock                       = settings.Use24HourClock,
									 ShowSecondsOnTimeOfDay               = settings.ShowSecondsOnTimeOfDay,
									 DisableStartReactionForBackstroke    = settings.DisableStartReactionForBackstroke,
									 DefaultFarEndLaneMapping             = settings.DefaultFarEndLaneMapping,
									 DefaultScoreboardPhasingEnabled      = settings.DefaultScoreboardPhasingEnabled,
									 DefaultScoreboardPhasingTime         = settings.DefaultScoreboardPhasingTime.Ticks,
									 DefaultScoreboardSingleLineIncludePlaceOrder  = settings.DefaultScoreboardSingleLineIncludePlaceOrder,
									 DefaultScoreboardSingleLineStepCount = settings.DefaultScoreboardSingleLineStepCount,
									 DefaultScoreboardSingleLineStepTime  = settings.DefaultScoreboardSingleLineStepTime.Ticks,
									 DefaultSingleLineScoreboardModuleListString = settings.DefaultScoreboardSingleLineModuleListString,
									 DefaultNearEndCableHarnessLaneMapping = settings.DefaultNearEndCableHarnessLaneMapping,
									 DefaultFarEndCableHarnessLaneMapping = settings.DefaultFarEndCableHarnessLaneMapping,
									 OnlyUseBackstrokeStartReactionForBackstrokeEvents = settings.OnlyUseBackstrokeStartReactionForBackstrokeEvents,
									 NearEndAdvancedLaneMappingString = settings.NearEndAdvancedLaneMappingString,
				                     FarEndAdvancedLaneMappingString = settings.FarEndAdvancedLaneMappingString,
				                     MissedTouchWarning = settings.MissedTouchWarning
								 };
			return thriftSettings;
		}

		/// <summary>
		/// CourseStatus must not be null; each entry goes through ToThriftCourseStatus.
		/// </summary>
		public static ThriftSystemCourseStatus ToThriftSystemCourseStatus(this SystemCourseStatus status)
		{
			return new ThriftSystemCourseStatus()
			       {
				       MaxSimultaneousCourses = status.MaxSimultaneousCourses,
				       CourseStatus = status.CourseStatus.Select(s => s.ToThriftCourseStatus()).ToList()
			       };
		}

		/// <summary>
		/// Athletes must not be null; null entries are sent as null by ToThriftAthlete. The local
		/// named athlete holds the ThriftTeam being built.
		/// </summary>
		public static ThriftTeam ToThriftTeam(this Team team)
		{
			var athlete =  new ThriftTeam
						   {
							   Id           = team.Id,
							   Abbreviation = team.Abbreviation,
							   FullName     = team.FullName,
							   ShortName    = team.ShortName,
							   Athletes     = team.Athletes.Select(a => a.ToThriftAthlete()).ToList(),
							   MeetId       = team.SwimMeetId
						   };
			return athlete;
		}

		#region Pace Clock

		/// <summary>
		/// Builds the workout, then its groups, each pointing back at it. A WorkoutDate of
		/// Int64.MinValue means no date.
		/// </summary>
		public static PaceClockWorkout FromThirftPaceClockWorkout(this ThriftPaceClockWorkout thriftWorkout)
		{
			PaceClockWorkout paceClockData = new PaceClockWorkout()
											 {
												 Id = thriftWorkout.Id,
												 Description = thriftWorkout.Description,
												 WorkoutDate = thriftWorkout.WorkoutDate != Int64.MinValue ? new DateTime(thriftWorkout.WorkoutDate) : (DateTime?)null
											 };
			// Groups on the wire must not be null.
			paceClockData.Groups = new CommonData.BaseClasses.NotifyingObservableCollection<PaceClockWorkoutGroup>(thriftWorkout.Groups.Select(l => l.FromThriftPaceClockWorkoutGroup(paceClockData)));

			return paceClockData;
		}

		/// <summary>
		/// CurrentSetId uses Int32.MinValue, CurrentRep uses Int16.MinValue and SetTime uses
		/// Int64.MinValue as no-value sentinels. The positional constructor order is group id, set
		/// id, rep, state, set time.
		/// </summary>
		public static PaceClockGroupStatus FromThriftPaceClockGroupStatus(this ThriftPaceClockGroupStatus thriftGroupStatus)
		{
			return new PaceClockGroupStatus(thriftGroupStatus.GroupId,
			                                thriftGroupStatus.CurrentSetId != Int32.MinValue ? (int?)thriftGroupStatus.CurrentSetId : null,
			                                thriftGroupStatus.CurrentRep != Int16.MinValue ? (short?)thriftGroupStatus.CurrentRep : null,
			                                thriftGroupStatus.WorkoutGroupState,
			                                thriftGroupStatus.SetTime != Int64.MinValue ? (TimeSpan?)new TimeSpan(thriftGroupStatus.SetTime) : null);
		}

		/// <summary>
		/// The ProgTime and SetTime values sent by ToThriftPaceClockSet are not read here. The
		/// group passed in becomes the back-reference, while the group id comes from the wire.
		/// </summary>
		public static PaceClockSet FromThriftPaceClockSet(this ThriftPaceClockSet thriftSet, PaceClockWorkoutGroup workoutGroup)
		{
			PaceClockSet paceClockSet = new PaceClockSet()
										{
											Id = thriftSet.Id,
											Description = thriftSet.Description,
											IsRestSet = thriftSet.IsRestSet,
											PaceClockWorkoutGroupId = thriftSet.GroupId,
											RepCountDirection = thriftSet.RepCountDirection,
											TimeCountDirection = thriftSet.TimeCountDirection,
											RepCount = thriftSet.RepCount,
											WorkoutGroup = workoutGroup,
											SetNumber = thriftSet.SetNumber

										};

			return paceClockSet;
		}

		/// <summary>
		/// Builds the group, then its sets with this group as parent. Sets on the wire must not be
		/// null.
		/// </summary>
		public static PaceClockWorkoutGroup FromThriftPaceClockWorkoutGroup(this ThriftPaceClockWorkoutGroup thriftLane, PaceClockWorkout workout)
		{
			PaceClockWorkoutGroup paceClockData = new PaceClockWorkoutGroup()
												  {
													  Id = thriftLane.Id,
													  Description = thriftLane.Description,
													  LaneNumbersString = thriftLane.LaneNumbersString,
													  WorkoutGroupState = thriftLane.WorkoutGroupState,
													  WorkoutId = thriftLane.WorkoutId,
													  Workout = workout
												  };
			paceClockData.Sets = new System.Collections.ObjectModel.ObservableCollection<PaceClockSet>(thriftLane.Sets.Select(s => s.FromThriftPaceClockSet(paceClockData)));

			return paceClockData;
		}

		/// <summary>
		/// GroupStatus must not be null; each entry goes through FromThriftPaceClockGroupStatus.
		/// </summary>
		public static PaceClockWorkoutStatus FromThriftPaceClockWorkoutStatus(this ThriftPaceClockWorkoutStatus thriftStatus)
		{
			return new PaceClockWorkoutStatus(thriftStatus.CurrentWorkoutId, thriftStatus.GroupStatus.Select(s => s.FromThriftPaceClockGroupStatus()).ToList());
		}


		/// <summary>
		/// SetTime has no sentinel here. TimeSpan.MinValue's tick count equals Int64.MinValue, so
		/// that value would be read back as null. A null CurrentRepCount is sent as short.MinValue
		/// and a null CurrentSetId as int.MinValue.
		/// </summary>
		public static ThriftPaceClockGroupStatus ToThriftPaceClockGroupStatus(this PaceClockWorkoutGroup group)
		{
			return new ThriftPaceClockGroupStatus(group.Id, group.WorkoutGroupState)
				   {
					   CurrentSetId = group.CurrentSetId ?? int.MinValue,
					   SetTime = group.CurrentSetTime.Ticks,
					   CurrentRep = group.CurrentRepCount ?? short.MinValue
				   };
		}

		/// <summary>
		/// Null ProgTime and SetTime are sent as Int64.MinValue.
		/// </summary>
		public static ThriftPaceClockSet ToThriftPaceClockSet(this PaceClockSet setData)
		{
			var thriftLane = new ThriftPaceClockSet()
							 {
								 Id = setData.Id,
								 Description = setData.Description,
								 IsRestSet = setData.IsRestSet,
								 GroupId = setData.PaceClockWorkoutGroupId,
								 ProgTime = setData.ProgTime?.Ticks ?? Int64.MinValue,
								 RepCountDirection = setData.RepCountDirection,
								 TimeCountDirection = setData.TimeCountDirection,
								 RepCount = setData.RepCount,
								 SetTime = setData.SetTime?.Ticks ?? Int64.MinValue,
				                 SetNumber = setData.SetNumber
							 };
			return thriftLane;
		}

		/// <summary>
		/// Groups must not be null; each is converted by the method group
		/// ToThriftPaceClockWorkoutGroup. A null WorkoutDate is sent as Int64.MinValue.
		/// </summary>
		public static ThriftPaceClockWorkout ToThriftPaceClockWorkout(this PaceClockWorkout workout)
		{
			var thriftWorkout = new ThriftPaceClockWorkout()
								{
									Id = workout.Id,
									Description = workout.Description,
									WorkoutDate = workout.WorkoutDate?.Ticks ?? Int64.MinValue,
									Groups = workout.Groups.Select(ToThriftPaceClockWorkoutGroup).ToList()
								};
			return thriftWorkout;
		}

		/// <summary>
		/// Sets must not be null; each is converted by ToThriftPaceClockSet.
		/// </summary>
		public static ThriftPaceClockWorkoutGroup ToThriftPaceClockWorkoutGroup(this PaceClockWorkoutGroup workoutGroup)
		{
			var thriftLane = new ThriftPaceClockWorkoutGroup()
							 {
								 Id = workoutGroup.Id,
								 Description = workoutGroup.Description,
								 LaneNumbersString = workoutGroup.LaneNumbersString,
								 WorkoutGroupState = workoutGroup.WorkoutGroupState,
								 WorkoutId = workoutGroup.WorkoutId,
								 Sets = workoutGroup.Sets.Select(ToThriftPaceClockSet).ToList()
							 };
			return thriftLane;
		}

		/// <summary>
		/// Uses the workout's own Id as the current workout id, and builds one group status per
		/// group from that group's current set, rep and time.
		/// </summary>
		public static ThriftPaceClockWorkoutStatus ToThriftPaceClockWorkoutStatus(this PaceClockWorkout workout)
		{
			var thriftStatus = new ThriftPaceClockWorkoutStatus()
							   {
								   CurrentWorkoutId = workout.Id,
								   GroupStatus = workout.Groups.Select(g => g.ToThriftPaceClockGroupStatus()).ToList()
							   };
			return thriftStatus;
		}

		#endregion Pace Clock

		#endregion ToThrift Method
	}
}
