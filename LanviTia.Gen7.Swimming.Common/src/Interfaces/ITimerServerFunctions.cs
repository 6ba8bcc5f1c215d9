/*
 * Declares the calls a client makes on the timer server. These cover queries of hardware, courses,
 * power, versions and settings; commands for lights, power, logging, time of day and shutdown; and
 * file transfers. Files are sent up as an IAsyncEnumerable<DataPacket> stream, joined by an info
 * object for the serial config and for firmware and server packages. The serial config and license
 * files come back the same way. SetTimeOfDayOptions and UpdateWirelessSettings lack the Async
 * suffix but still return a Task that must be awaited.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.SemVer;
using LanviTia.Gen7.Swimming.Common.Settings;

namespace LanviTia.Gen7.Swimming.Common.Interfaces;

public interface ITimerServerFunctions
{
	Task CycleMmPortAsync();
	Task<IEnumerable<CourseMappingDto>> GetAllSerialCourseConfigsAsync();
	Task<IEnumerable<Gen7SerialSegment>> GetAllSerialSegmentsAsync();
	Task<BackplaneType> GetBackplaneTypeAsync();
	Task<IEnumerable<Gen7DeviceNode>> GetConnectedDevicesAsync();
	IAsyncEnumerable<DataPacket> GetCurrentSerialConfigFileAsync();
	IAsyncEnumerable<DataPacket> GetLicenseFileAsync();
	Task<PowerStateChangedEventInfo> GetPowerStateAsync();
	Task<bool> GetRaceRunningStatusAsync();
	Task<SerialConnectionInfo> GetSerialConnectionInfoAsync();
	Task<ServerInfo> GetServerInfoAsync();
	Task<SemanticVersion> GetServerSemanticVersionAsync();
	/// <summary>
	/// Because of params, a call with no include names passes an empty array rather than null.
	/// </summary>
	Task<SwimmingSettings> GetSwimmingSettingsAsync(params string[] includes);
	Task<SystemCourseStatus> GetSystemCourseStatusAsync();
	Task<System.DateTime> GetTimeOfDayAsync(GetTimeOfDayInfo info);
	Task<string> GetTimerSerialNumberAsync();
	Task<TimingBusIntegrityResultsResponse> GetTimingBusIntegrityResultsAsync();
	Task<List<VersionMismatch>> GetVersionMismatchesAsync();
	Task ScanTimerHardwareAsync();
	Task SetArchLightsColorAsync(SetArcLightsColorInfo request);
	Task SetDeckPowerAsync(DeckPowerInfo request);
	Task SetMeasureModeAsync(MeasureModeInfo request);
	Task SetPoolSettingsForTestingAsync(PoolSettingsForTestingInfo request);
	Task SetRaceSettingsForTestingAsync(RaceSettingsForTestingInfo request);
	Task SetScoreboardIntensityAsync(int intensity);
	Task SetTimeOfDayOptions(int courseId, bool use24HourClock, bool showSecondsOnTimeOfDay);
	Task SetTimerLogLevelAsync(SetTimerLogFileLevelInfo request);
	Task<int> ShutdownTimerAsync(ShutdownTimerRequest request);
	Task StartAdcStreamsAsync(StartAdcStreamsInfo request);
	/// <summary>
	/// Starting a firmware update is a separate call from UploadFirmwarePackageAsync, and each
	/// takes its own info type.
	/// </summary>
	Task StartFirmwareUpdateAsync(StartFirmwareUpdateInfo request);
	Task<bool> StartServerUpdateAsync(StartServerUpdateInfo request);
	Task StopAdcStreamsAsync(StopAdcStreamsInfo info);
	Task SyncTimeOfDayToServerAsync(SyncTimeOfDayToServerInfo info);
	Task TestBeeperAsync(int newVolume);
	Task TestExceptionAsync();
	Task UnlockIh232Async(UnlockIh232Info info);
	Task UpdateLicenseFileAsync(IAsyncEnumerable<DataPacket> dataStream);
	/// <summary>
	/// Unlike UpdateLicenseFileAsync, the serial config upload takes an info object and returns a
	/// bool.
	/// </summary>
	Task<bool> UpdateSerialConfigFileAsync(IAsyncEnumerable<DataPacket> dataStream, SerialConfigFileInfo request);
	Task UpdateWirelessSettings(WirelessSettingsInfo request);
	Task UploadFirmwarePackageAsync(IAsyncEnumerable<DataPacket> dataStream, UploadPackageInfo request);
	Task UploadServerUpdatePackageAsync(IAsyncEnumerable<DataPacket> dataStream, UploadPackageInfo request);
}
