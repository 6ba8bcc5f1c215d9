namespace LanviTia.Gen7.Swimming.ClientShared.Services.ClientOptions;

/// <summary>
/// Both flags default to false, so the title version and USB meet import/export stay enabled unless
/// configured.
/// </summary>
public class ClientOptions
{
  public const string Name = "ClientOptions";

  /// <summary>
  ///   Determine whether the application title will show the version along with the date.
  /// </summary>
  public bool HideVersionInTitle { get; init; } = false;

  /// <summary>
  ///   When true, hides the option to Import/Export to/from USB Drive in MeetMgmt export options.
  ///   This is useful in situations when folks don't want people exporting/importing meet files to be handled via thumb
  ///   drive.
  /// </summary>
  public bool DisableMeetMgmtUsbToUsb { get; init; } = false;
}
