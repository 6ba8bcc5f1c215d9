#region Using

using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.OtherModels;

#endregion


namespace LanviTia.Gen7.Swimming.ServerCommon.Interfaces;

/// <summary>
/// Controls the ADC streams, which only happen when a race is running
/// </summary>
public interface IAdcStreamController
{
    /// <summary>
    /// Clears the lane input disconnected detection state
    /// </summary>
    /// <param name="courseId"> </param>
    /// <param name="eventEnd"></param>
    /// <param name="laneNumber"></param>
    Task ClearAdcLane(int courseId, TimingEventEnd eventEnd, int laneNumber);

    /// <summary>
    /// Clears one of the lane input disconnected detection state
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="eventEnd"></param>
    /// <param name="laneNumber"></param>
    /// <param name="type"></param>
    Task ClearAdcLaneDevice(int courseId, TimingEventEnd eventEnd, int laneNumber, TimingEventType type);

    /// <summary>
    /// Clears all the lane records
    /// </summary>
    void ClearLaneRecords(int courseId);

    /// <summary>
    /// Returns if there are any lanes connected, disconnected, or un-touched
    /// </summary>
    /// <returns></returns>
    Task<IEnumerable<LaneInputDetectionStatus>> GetLaneDetectionStatus(int courseId);

    /// <summary>
    /// Signals a mode change, or signals to stop the stream
    /// </summary>
    /// <param name="mode"></param>
    void SetMode(int courseId, InputStatusTestMode mode);

    /// <summary>
    /// Ends all course streams; no courseId is taken.
    /// </summary>
    void Shutdown();

    /// <summary>
    /// Starts a stream for just touches, or no streams at all, and no touches
    /// Only intended for setup, key press test
    /// </summary>
    /// <param name="useSlowTiming"></param>
    /// <param name="courseId"></param>
    /// <returns> </returns>
    Task<int> StartSlowStep(int courseId, bool useSlowTiming);

    /// <summary>
    /// Starts the streams, only if there are streams to start, i.e. a race is running
    /// </summary>
    /// <param name="courseId"></param>
    /// <returns> </returns>
    Task StartStreams(int courseId);

    /// <summary>
    /// Stops the streams, only if there are streams to stop, i.e. a race is running
    /// </summary>
    /// <returns></returns>
    Task StopStreams(int courseId);
}
