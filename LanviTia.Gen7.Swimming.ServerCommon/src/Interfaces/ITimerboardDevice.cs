#region Using

using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;

#endregion


namespace LanviTia.Gen7.Swimming.ServerCommon.Interfaces;

/// <summary>
/// One controller board of the timer (timing, scoreboard or power controller) reached over its own
/// serial link. IsSimulator is set once, before InitializeComms: a simulated board opens no port and
/// answers from its own state.
/// </summary>
public interface ITimerboardDevice
{
    #region Properties

    /// <summary>
    /// Nodes and boards seen on this controller's bus.
    /// </summary>
    IReadOnlyList<Gen7DeviceNode> ConnectedDevices { get; }

    string? HardwareRev { get; }

    WriteOnce<bool> IsSimulator { get; }

    /// <summary>
    /// Firmware version the board reported; 0.0.0.0 until it has answered.
    /// </summary>
    Version Version { get; }

    #endregion

    #region Methods

    /// <summary>
    /// Opens the link to the board (or starts the simulated board).
    /// </summary>
    Task InitializeComms();

    /// <summary>
    /// Asks the board and its bus for their devices. With probe false (a test harness run) the
    /// board is not probed and is taken as present.
    /// </summary>
    Task InitializeDevs(bool probe);

    /// <summary>
    /// Asks the board for its version; with wait true the call returns once the reply is in or the
    /// wait timed out.
    /// </summary>
    Task RequestVersion(bool wait);

    Task Shutdown();

    Task UploadFirmware(FirmwareUpdateKey updateKey, string firmwareUpdatePackageFilename, ProductTypeGen7 productType);

    #endregion
}
