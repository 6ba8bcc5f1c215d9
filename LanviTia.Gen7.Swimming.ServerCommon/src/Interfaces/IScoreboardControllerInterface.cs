#region Using

using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.Settings;

#endregion


namespace LanviTia.Gen7.Swimming.ServerCommon.Interfaces;

/// <summary>
/// Scoreboard bus, node and pace clock control shared by every course. Settings that take no
/// courseId apply to every course.
/// </summary>
public interface IScoreboardControllerInterface : ITimerboardDevice, IDisposable
{
    #region Properties

    string SerialNumber { get; }

    bool VersionsOk { get; }

    string XBeeFirmwareRev { get; }

    string XBeeHardwareRev { get; }

    string XBeeMacAddress { get; }

    #endregion

    #region Methods

    /// <summary>
    /// Nodes are paired as serial number and bus address. A null serial means the serial is not
    /// known.
    /// </summary>
    Task AuthenticateNodes(IList<(byte? SerialNumber, byte Address)> nodes);

    /// <summary>
    ///     Sends a clear lanes command to the scoreboard per course configuration settings
    /// </summary>
    /// <param name="courseId">Course to clear</param>
    /// <param name="leavePunctuation"></param>
    /// <returns></returns>
    Task ClearLanes(int courseId, bool leavePunctuation);

    Task ClearProgrammedEepromAddresses(IList<(byte? SerialNumber, byte Address)> nodes);

    Task DeEnumDeAuthenticateNodes(IList<(byte? SerialNumber, byte Address)> nodes);

    /// <summary>
    /// The flags choose which bus is searched: in-deck or output A.
    /// </summary>
    Task DiscoverNodes(bool inDec, bool outputA);

    /// <summary>
    ///     Sends message to enable a licensed feature
    /// </summary>
    /// <param name="feature"></param>
    /// <returns></returns>
    Task EnableLicensedFeature(string feature);

    /// <summary>
    ///     Sends message to enable a licensed feature
    /// </summary>
    /// <param name="licensedFeatures"></param>
    /// <returns></returns>
    Task EnableLicensedFeatures(IEnumerable<string> licensedFeatures);

    /// <summary>
    /// Sets the scoreboard port power state
    /// </summary>
    /// <param name="scbdA">On / Off or Leave alone (i.e. null)</param>
    /// <param name="scbdB">On / Off or Leave alone (i.e. null)</param>
    /// <param name="scbdC">On / Off or Leave alone (i.e. null)</param>
    /// <returns></returns>
    Task EnableScoreboardPower(bool? scbdA, bool? scbdB, bool? scbdC);

    Task GetNodeVersion(IList<(byte? SerialNumber, byte Address)> nodes);

    /// <summary>
    /// The meaning of the two queue counts is defined by the implementation.
    /// </summary>
    Tuple<int, int> GetQueueStates();

    (int Channel, int Pan) GetWirelessSettings();

    Task PaceClockClearGroups(IList<byte> groupNumbers);

    /// <summary>
    /// Only this pace clock call is scoped to a course; the group calls address groups by number.
    /// </summary>
    Task PaceClockEnableDisable(bool enable, int courseId);

    Task PaceClockForceSetChange(byte groupNumber);

    Task PaceClockLoadNextSet(byte groupNumber, PaceClockSet setData);

    Task PaceClockNewWorkout();

    Task PaceClockRequestGroupState(byte groupNumber);

    Task PaceClockSetGroupProperties(byte groupNumber, PaceClockWorkoutGroup group);

    Task PaceClockStartGroups(IList<byte> groupNumbers);

    Task PaceClockStopGroups(IList<byte> groupNumbers);

    Task PostByLane(int courseId, SwimHeat heat, SwimEvent currentEvent);

    Task PostByPlace(int courseId, SwimHeat heat, SwimEvent currentEvent);

    /// <summary>
    /// This overload posts the given lanes instead of those taken from the heat.
    /// </summary>
    Task PostByPlace(int courseId, IReadOnlyList<Lane> lanes, SwimHeat heat, SwimEvent currentEvent);

    Task RequestFlashIdsFromNodes(bool inDeck, bool outputA);

    Task RequestScoreboardAdcValues();

    /// <summary>
    /// One flag per course 1 to 4.
    /// </summary>
    Task SetActiveCourses(bool course1Active, bool course2Active, bool course3Active, bool course4Active);

    Task SetArchLightsColor(ArchLights lights, byte red, byte green, byte blue);

    /// <summary>
    /// For testing the beep on the deck
    /// </summary>
    /// <param name="volume"></param>
    /// <returns></returns>
    Task SetBeeperVolume(byte volume);

    /// <summary>
    /// Stores each node's current address into its EEPROM so it persists.
    /// </summary>
    Task SetEepromAddressToCurrent(IList<(byte? SerialNumber, byte Address)> nodes);

    /// <summary>
    /// Unlike SetEepromAddressToCurrent, this writes a chosen address to a single node.
    /// </summary>
    Task SetEepromAddressToSpecific(byte node, byte address);

    Task SetEventHeat(int courseId, int eventNumber, int heatNumber, int eventLengths);

    /// <summary>
    ///     Sets the scoreboard intensity, expects a value 0 to 255
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    Task SetIntensity(byte value);

    /// <summary>
    ///     Sets the manual phasing mode on the scoreboard
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="on"></param>
    /// <returns></returns>
    Task SetManualPhasingMode(int courseId, bool on);

    /// <summary>
    ///     Sets the mapping of LED modules by groupId
    /// </summary>
    /// <param name="courseId">Lane course to modify</param>
    /// <param name="permanent">Permanent or temporary mapping</param>
    /// <param name="mappings">All groups and defaults</param>
    /// <returns></returns>
    Task SetMapping(int courseId, bool permanent, IList<SessionSpecificScoreboardMapping> mappings);

    /// <summary>
    /// Turning on passthrough mode connects the IH-232 input to the outputs
    /// It is for device firmware updates only
    /// </summary>
    /// <param name="output"></param>
    /// <param name="passthroughModeEnabled"></param>
    /// <returns></returns>
    Task SetPassthroughMode(int output, bool passthroughModeEnabled);

    /// <summary>
    /// Usually we'll use the post by place, but that's not available during a live race, only once all times are in
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="laneNumber"></param>
    /// <param name="place"></param>
    /// <param name="displayNow"> </param>
    /// <returns></returns>
    Task SetPlace(int courseId, int laneNumber, int place, bool displayNow);

    /// <summary>
    /// Sets the primary course for a shared scoreboard
    /// </summary>
    /// <param name="output"></param>
    /// <param name="courseId"></param>
    /// <returns></returns>
    Task SetPrimaryCourseForOutput(ScoreboardOutputFlag output, int courseId);

    /// <summary>
    /// Sets the relay in timerboard that closes the relay to the scoreboards
    /// </summary>
    /// <param name="closed"></param>
    /// <returns></returns>
    Task SetScoreboardBusTestRelay(bool closed);

    /// <summary>
    /// Sets the scoreboard display mode
    /// This is called by every course, but the value is shared
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="state"></param>
    /// <returns></returns>
    Task SetScoreboardDisplayMode(int courseId, ScoreboardState state);

    /// <summary>
    /// Sets a scoreboard node's address
    /// </summary>
    /// <param name="serialNumber"></param>
    /// <param name="address"></param>
    /// <param name="output">New version needs to know if the node is running the IH-232 or OS-232 firmware </param>
    /// <returns></returns>
    Task SetScoreboardNodeAddress(IList<byte> serialNumber, byte address, ProductTypeGen7 output);

    /// <summary>
    ///  Puts scoreboards into a mode to display the adc voltages
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="selfTestOn">True to run the self test, false to turn it off</param> 
    /// <returns></returns>
    Task SetSelfTestMode(int courseId, bool selfTestOn);

    /// <summary>
    /// Send team scores to scoreboard for team scorer
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="score1"></param>
    /// <param name="score2"></param>
    /// <param name="score3"></param>
    /// <param name="score4"></param>
    /// <returns></returns>
    Task SetTeamScores(int courseId, double score1, double score2, double score3, double score4);

    /// <summary>
    /// Sets the time of day on the controller, with time of day enabled the arch lights displays time
    /// </summary>
    /// <param name="hours"></param>
    /// <param name="minutes"></param>
    /// <param name="seconds"></param>
    /// <param name="month"></param>
    /// <param name="day"></param>
    /// <param name="year"></param>
    /// <param name="showTime">Enabled or disables the clock - this is everybody on bus</param>
    /// <returns></returns>
    Task SetTimeOfDay(byte hours, byte minutes, byte seconds, byte month, byte day, int year, bool showTime);

    /// <summary>
    /// Sends free text to one lane's time field rather than a formatted time.
    /// </summary>
    Task SetTimeString(int courseId, int laneNumber, string str);

    Task SetWirelessEnable(bool isEnabled);

    Task SetWirelessRssiMode(bool turnOn);

    Task ShowDefs(int courseId, List<SessionSpecificScoreboardMapping> mappings = null);

    /// <summary>
    /// Unlike SetBeeperVolume, this only tests the sound.
    /// </summary>
    Task TestBeeperVolume(byte volume);

    /// <summary>
    /// Attempting to remove all IH-232 firmware loaded in the nodes
    /// </summary>
    /// <returns></returns>
    Task TryUnlockAllIh232Async();

    /// <summary>
    /// Unlocks a single output, whereas TryUnlockAllIh232Async targets every node.
    /// </summary>
    Task UnlockIh232(ScoreboardOutputFlag flag);

    /// <summary>
    ///     Sends the display formatting for the clock
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="use24HourClock"></param>
    /// <param name="showSeconds"></param>
    /// <returns></returns>
    Task UpdateClockFormattingOptions(int courseId, bool use24HourClock, bool showSeconds);

    /// <summary>
    ///     Called to update the course settings dynamically while connected to server
    /// </summary>
    /// <param name="courseId"></param>
    /// <returns></returns>
    Task UpdateCourseSettings(int courseId);

    /// <summary>
    ///     Sends updated formatting options to the scoreboard controller
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="useHexLaneNumbers"></param>
    /// <param name="resolution"></param>
    /// <param name="moduleOrder"></param>
    /// <param name="blankRunningTime"></param>
    /// <param name="keepTimesOnBoardForOffLanesAfterReset"></param>
    /// <returns></returns>
    Task UpdateFormattingOptions(int courseId, bool useHexLaneNumbers, TimingResolution resolution, ScoreboardModuleOrder moduleOrder, BlankRunningTime blankRunningTime, bool keepTimesOnBoardForOffLanesAfterReset);

    /// <summary>
    ///     Sets up phasing mode
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="enablePhasing"></param>
    /// <param name="lanesUsed"></param>
    /// <param name="modulesUsed"></param>
    /// <param name="sequenceTime"></param>
    /// <param name="skipOffLanes"></param>
    /// <returns></returns>
    Task UpdatePhasingOptions(int courseId, bool enablePhasing, int lanesUsed, int modulesUsed, TimeSpan sequenceTime, bool skipOffLanes);

    /// <summary>
    ///     Sends options for "Show One Line" per course
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="includePlaceOrder"></param>
    /// <param name="timesToStep"></param>
    /// <param name="stepTime"></param>
    /// <param name="oneLineList"></param>
    /// <returns></returns>
    Task UpdateSingleLineOptions(int courseId, bool includePlaceOrder, int timesToStep, TimeSpan stepTime, IList<byte> oneLineList);

    /// <summary>
    /// Updates the wireless settings
    /// </summary>
    /// <param name="channel"></param>
    /// <param name="pan"></param>
    /// <returns></returns>
    Task UpdateWirelessSettings(int channel, int pan);

    /// <summary>
    /// productType must match the firmware in the package.
    /// </summary>
    Task UploadNodeFirmware(FirmwareUpdateKey updateKey, string firmwareUpdatePackageFilename, ProductTypeGen7 productType);

    #endregion
}
