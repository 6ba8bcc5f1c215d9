using System;

namespace LanviTia.Gen7.Swimming.Common.OtherModels;

/// <summary>
/// Failure bits of the production (factory) tests; a test returns None or the bits of what failed.
/// Battery and PowerNotify name the GPIO line tested, FailureTo* what it failed to do.
/// </summary>
[Flags]
public enum ProductionDiagnosticErrors
{
    None = 0,
    SdCardNotPresent = 1 << 0,
    SdCardNotMounted = 1 << 1,
    SdCardNotWriting = 1 << 2,
    UsbDriveNotPresent = 1 << 3,
    UsbDriveNotMounted = 1 << 4,
    UsbDriveNotWriting = 1 << 5,
    Battery = 1 << 6,
    PowerNotify = 1 << 7,
    FailureToDetect = 1 << 8,
    FailureToReset = 1 << 9,
    FailureToLatch = 1 << 10,
    WifiNotFunctioning = 1 << 11,
    BluetoothNotFunctioning = 1 << 12,
    WirelessDeviceScanNotComplete = 1 << 13
}
