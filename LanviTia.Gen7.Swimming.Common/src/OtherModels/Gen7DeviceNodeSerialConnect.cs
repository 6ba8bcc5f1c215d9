/*
 * Models a serial device node that holds its own list of connected serial nodes, nullable upstream
 * and downstream closed flags and a plug-connected flag, each stored through the inherited
 * SetProperty with its own name.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using JetBrains.Annotations;

// ReSharper disable CheckNamespace

namespace LanviTia.Gen7.Swimming.Common.OtherModels;

[DebuggerDisplay("{DebuggerDisplay,nq}")]
public class Gen7DeviceNodeSerialConnect : Gen7DeviceNodeSerial
{
  private ObservableCollection<Gen7DeviceNodeSerial> _connectedNodes;
  /// <summary>
  /// Nullable, so null is a third state apart from true and false; _upstreamClosed works the same
  /// way.
  /// </summary>
  private bool? _downstreamClosed;
  private bool  _isPlugConnected;

  private bool? _upstreamClosed;

  public ObservableCollection<Gen7DeviceNodeSerial> ConnectedNodes
  {
    get => _connectedNodes;
    set => SetProperty(ref _connectedNodes, value, nameof(ConnectedNodes));
  }

  /// <summary>
  /// Feeds the DebuggerDisplay attribute: the device id as four hex digits, the bus and a two-digit
  /// hex address, then Plugged or Unplugged.
  /// </summary>
  [UsedImplicitly]
  private string DebuggerDisplay =>
    $"{DeviceId:X4}, {ProductType}, {Bus}:{Address:X2}, {(IsPlugConnected ? "Plugged" : "Unplugged")}";

  public bool? DownstreamClosed
  {
    get => _downstreamClosed;
    set => SetProperty(ref _downstreamClosed, value, nameof(DownstreamClosed));
  }

  public bool IsPlugConnected
  {
    get => _isPlugConnected;
    set => SetProperty(ref _isPlugConnected, value, nameof(IsPlugConnected));
  }

  public bool? UpstreamClosed
  {
    get => _upstreamClosed;
    set => SetProperty(ref _upstreamClosed, value, nameof(UpstreamClosed));
  }
}
