namespace LanviTia.Gen7.Swimming.Common;

/// <summary>
///     Describes the condition of the serial connections of each type that were found on system startup by the
///     server's platform.
/// </summary>
/// <param name="NodeCount">Number of nodes, or control points, that were detected during the server's initialization.</param>
/// <param name="AnyCableHarnesses">
///     Whether or not any cable harnesses were found during the server's initialization.
/// </param>
/// <param name="FarEndCableHarness">
///     Whether or not a far end cable harness was detected during the server's initialization.
///     Far end cable harnesses are required for displays that provide a duplicate result display at the far end of the
///     scoreboard
/// </param>
/// <param name="InDeckOverCurrent">
///     Whether or not the server's platform detected that an over current protection device has
///     tripped and has turned off either serial lane  if any lane is found in a turned-off state  on startup.
/// </param>
public record SerialConnectionInfo(int NodeCount, bool AnyCableHarnesses, bool FarEndCableHarness,
                                   bool InDeckOverCurrent);
