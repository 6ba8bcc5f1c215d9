/*
 * Models a cable-harness serial node whose constructor takes its end from the bus address, and its
 * backup role and first lane from the product type. Each property is stored through the inherited
 * SetProperty. The constructor does not set HasStart or LaneCount, so they stay false and 0 until
 * assigned.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;

using Microsoft.Extensions.Logging;

using Prism.Ioc;

// ReSharper disable CheckNamespace

namespace LanviTia.Gen7.Swimming.Common.OtherModels;

[DebuggerDisplay("{DebuggerDisplay,nq}")]
public class Gen7DeviceNodeSerialHarness : Gen7DeviceNodeSerial
{
  private bool _hasStart;
  private bool _isBackup;
  private int  _laneCount;
  private int  _startingLaneNumber;

  public Gen7DeviceNodeSerialHarness(byte address, ProductTypeGen7 productTypeGen7)
  {
    // Addresses 244–248 map to the far end and 249–253 to the near end. Any other address only
    // logs an error and leaves End unassigned by this constructor, and that path needs
    // ContainerLocator.Current to be set.
    switch (address)
    {
      case >= 244 and <= 248:
        End = TimingEventEnd.Far;

        break;

      case >= 249 and <= 253:
        End = TimingEventEnd.Near;

        break;

      default:
        ContainerLocator.Current.Resolve<ILogger<Gen7DeviceNodeSerialHarness>>()
                        .LogError("Invalid Cable Harness Address");

        break;
    }

    IsBackup           = productTypeGen7 is ProductTypeGen7.LaneHarnessBackupLow or ProductTypeGen7.LaneHarnessBackupHigh;
    // The High variants start at lane 11 and the others at lane 1, so LaneHarnessBackupHigh gives
    // IsBackup true and StartingLaneNumber 11.
    StartingLaneNumber = productTypeGen7 is ProductTypeGen7.LaneHarnessPrimaryHigh
                                         or ProductTypeGen7.LaneHarnessBackupHigh
                           ? 11
                           : 1;
  }

  [UsedImplicitly]
  private string DebuggerDisplay =>
    $"{DeviceId:X4}, {ProductType}, {Address:X2}, {End}@{LaneCount} {(HasStart ? "with Start" : "w/o Start")}";

  public bool HasStart
  {
    get => _hasStart;
    set => SetProperty(ref _hasStart, value, nameof(HasStart));
  }

  public bool IsBackup
  {
    get => _isBackup;
    set => SetProperty(ref _isBackup, value, nameof(IsBackup));
  }

  public int LaneCount
  {
    get => _laneCount;
    set => SetProperty(ref _laneCount, value, nameof(LaneCount));
  }

  public int StartingLaneNumber
  {
    get => _startingLaneNumber;
    set => SetProperty(ref _startingLaneNumber, value, nameof(StartingLaneNumber));
  }
}
