#region Using

using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Settings;

#endregion


namespace LanviTia.Gen7.Swimming.ServerCommon.Interfaces;

/// <summary>
/// Interface used by remoting to interface with event, and also seems to be a nice way to create modular courses in one server
/// </summary>
public interface IServerCourseController
{
    #region Properties

    /// <summary>
    /// The course id can be assigned only once per controller.
    /// </summary>
    WriteOnce<int> CourseId { get; }

    /// <summary>
    /// The object for the currently configured event
    /// </summary>
    SwimEvent CurrentEvent { get; }

    /// <summary>
    /// The object for the currently configured heat
    /// </summary>
    SwimHeat CurrentHeat { get; }

    /// <summary>
    /// Race number within the current heat.
    /// </summary>
    int CurrentRaceNumber { get; }

    Session CurrentSession { get; }

    /// <summary>
    /// Just makes testing whether an event was created easier
    /// </summary>
    bool IsActive { get; }

    /// <summary>
    /// Connection state is separate from activation: Connect and Disconnect toggle it without
    /// Activate.
    /// </summary>
    bool IsConnected { get; }

    bool IsFinished { get; }

    bool IsRunning { get; }

    /// <summary>
    /// Returns 6 for LED6SWAP, 8 otherwise
    /// </summary>
    int LaneCount { get; }

    /// <summary>
    /// The lanes that posting by place uses.
    /// </summary>
    IReadOnlyList<Lane> LanesForPosting { get; }

    /// <summary>
    /// Null until a race has been saved.
    /// </summary>
    int? LastSavedRaceId { get; }

    #endregion

    #region Methods

    /// <summary>
    /// Activates other modules tied to the current swimming session
    /// </summary>
    /// <returns></returns>
    Task Activate();

    /// <summary>
    /// Returns false when the mapping could not be activated.
    /// </summary>
    Task<bool> ActivateLaneMapping(int serialCourseConfigId);

    /// <summary>
    /// This is only expected to happen when we are running
    /// </summary>
    /// <param name="distance"> </param>
    Task AdjustRaceDistance(int distance);

    /// <summary>
    /// Changes the event-heat but does not call Activate() like CreateEvent() does
    /// </summary>
    /// <param name="eventId"></param>
    /// <param name="heatNumber"></param>
    /// <param name="settings"></param>
    /// <returns></returns>
    Task ChangeEventHeatById(int eventId, int heatNumber, SwimmingSettings settings = null);

    /// <summary>
    /// Masks the lanes and sets a flag that prevents resets and starts until races are ended
    /// </summary>
    Task ChangeRaceOptions(RaceOptions raceOptions);

    /// <summary>
    /// This is here so we can have a request connect
    /// </summary>
    void Connect();

    /// <summary>
    /// Unlike ChangeEventHeatById, this also calls Activate.
    /// </summary>
    Task<SwimEvent> CreateEvent(int eventNumber, int requestIndex);

    /// <summary>
    /// When the selected session changes, we need to shut down what's running first
    /// </summary>
    /// <param name="sessionId"></param>
    Task CurrentSessionChanged(int sessionId);

    /// <summary>
    /// Whether timing events are unlinked is up to the caller.
    /// </summary>
    Task Deactivate(bool unlinkTimingEvents);

    void Disconnect();

    /// <summary>
    /// Gets the lane data for a given lane
    /// </summary>
    /// <param name="laneNumber"></param>
    /// <returns></returns>
    Task<Lane> GetCurrentLaneData(int laneNumber);

    Task<EventHeatInfo> GetEventHeatInfo();

    /// <summary>
    /// Gets a string labeling the record
    /// If sent to the scoreboards, the time should have ::: before it
    /// </summary>
    /// <param name="lane"></param>
    /// <returns></returns>
    string GetRecordTag(Lane lane);

    Task<int> GetSerialConfigId();

    Task<IEnumerable<ServerLaneStatus>> GetServerLaneStatus();

    /// <summary>
    /// Reaction times captured at the start, one entry per lane.
    /// </summary>
    IReadOnlyList<StartReaction> GetStartReactions();

    void InsertRecoveryDataIntoHeat(SwimHeat heat);

    bool IsLaneActive(int laneNumber);

    bool IsLaneOff(int laneNumber);

    Task LaneDisqualify(int laneNumber, bool isDq);

    /// <summary>
    /// Sends an arm signal to the hardware
    /// </summary>
    /// <param name="laneNumber"></param>
    Task<int> LaneFinishArm(int laneNumber);

    /// <summary>
    /// LaneMinusTouch and LanePlusTouch remove or add a touch and return a count.
    /// </summary>
    Task<int> LaneMinusTouch(int laneNumber);

    Task LaneNoShow(int laneNumber, bool isNoShow);

    Task<int> LanePlusTouch(int laneNumber);

    Task LaneSplitArm(int laneNumber);

    Task ManualStart(int courseId);

    Task ProcessMissedEventsAfterNewStart();

    /// <summary>
    /// Handles a start from the opposite end; the stertEnd parameter name is used as it stands.
    /// </summary>
    Task ProcessStartFromWrongEnd(long absoluteTimeStamp, DateTime realStartTime, TimingEventEnd stertEnd, byte[] rawMessage, StartType startType);

    /// <summary>
    /// Handles a start with no preceding reset, alongside StartWithoutResetEventArgs.
    /// </summary>
    Task ProcessStartWithoutReset(long absoluteTimeStamp, DateTime realStartTime, TimingEventEnd startEnd, byte[] rawMessage, StartType startType);

    Task PromoteCalculatedBackup(int laneNumber);

    /// <summary>
    /// splitIndex selects which split time is removed for the lane.
    /// </summary>
    Task RemoveRjpTime(int laneNumber, int splitIndex);

    Task ReplayFullLogAsync(string logFileName, bool realTime);

    /// <summary>
    /// Can only be called when not in automatic mode
    /// </summary>
    Task ReplayLog(string logFileName);

    /// <summary>
    /// Order of steps: reset first, then save, then open a new race.
    /// </summary>
    Task ResetSaveAndCreateNewRace();

    Task RestoreOriginalPadTime(int laneNumber);

    /// <summary>
    /// A null time clears that backup button entry.
    /// </summary>
    Task SetBackupButton(int laneNumber, TimingEventType eventType, TimeSpan? time);

    /// <summary>
    /// Manually sets the "discard" flag on one or more backup inputs, this is used for SSM source selection
    /// to lock the source per lane
    /// </summary>
    /// <param name="laneNumber"></param>
    /// <param name="shouldDiscardA"></param>
    /// <param name="shouldDiscardB"></param>
    /// <param name="shouldDiscardC"></param>
    Task SetDiscardBackup(sbyte laneNumber, bool shouldDiscardA, bool shouldDiscardB, bool shouldDiscardC);

    /// <summary>
    /// A null time clears the finish time.
    /// </summary>
    Task SetFinishTime(int laneNumber, TimeSpan? time);

    Task SetLaneExhibition(int laneNumber, bool isExhib);

    Task SetLaneOnOff(int laneNumber, bool isOn);

    /// <summary>
    /// This can only be done if this is a relay lane and NOT the anchor lane
    /// The anchor lane has a distance of zero
    /// </summary>
    Task SetLaneRaceDistance(int laneNumber, int distance);

    /// <summary>
    /// This creates the database links
    /// </summary>
    /// <param name="configId"></param>
    /// <returns></returns>
    Task<bool> SetSerialConfigId(int configId);

    /// <summary>
    /// Shuts down this course only.
    /// </summary>
    Task Shutdown();

    void TransmitLanePlaces();

    /// <summary>
    /// This method calculates the places for each lane and then transmits them to the clients using remoting
    /// </summary>
    void UpdatePlaces();

    #endregion
}
