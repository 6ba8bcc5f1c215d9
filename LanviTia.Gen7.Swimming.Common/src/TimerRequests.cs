using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.SemVer;

namespace LanviTia.Gen7.Swimming.Common;

// Arguments of the ITimerServerFunctions and ITimerProductionFunctions calls.

/// <summary>
/// Name of a package file being uploaded; only the file name is used, never a path.
/// </summary>
public record UploadPackageInfo(string FileName);

public record StartFirmwareUpdateInfo(FirmwareUpdateKey UpdateKey, string FileName);

public record StartServerUpdateInfo(string FileName);

public record SetArcLightsColorInfo(ArchLights Lights, byte Red, byte Green, byte Blue);

public record UnlockIh232Info(ScoreboardOutputFlag Output);

public record WirelessSettingsInfo(int Channel, int PanId, bool Enable);

public record StartAdcStreamsInfo(int CourseId, int Speed, InputStatusTestMode NewMode);

/// <summary>
/// A device whose version lies outside the range this software works with.
/// </summary>
public record VersionMismatch(ProductTypeGen7 DevId, SemanticVersion ActualVersion, SemanticVersion MinVersion,
    SemanticVersion MaxVersion);

public record SetAdminPasswordRequest(string NewPassword);

public record SetTimerSerialNumberRequest(string SerialNumber);

public record TestGpioLedRequest(bool WifiLed, bool Ready);

public record TestScanWirelessDevicesRequest(string Ssid);

public record TestSetComLoopbackRequest(bool IsOn);
