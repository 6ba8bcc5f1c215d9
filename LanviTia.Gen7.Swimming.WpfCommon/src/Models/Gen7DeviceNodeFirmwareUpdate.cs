/*
 * Extends a Gen7DeviceNode with observable state for a firmware update: location fields, update
 * progress, status, cancellation, and the current and latest versions. The constructor copies the
 * base identity from an existing node. It then fills the serial, harness and connect fields only
 * when the node is of that subtype, and leaves them null otherwise. The product type is mapped to
 * a FwUpdateGroup through three product-type lists, checked in a fixed order. Version strings
 * prefer the semantic version and fall back to System.Version, and change notifications for these
 * strings are raised whenever either source changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.SemVer;

namespace LanviTia.Gen7.Swimming.WpfCommon.Models;

public sealed class Gen7DeviceNodeFirmwareUpdate : Gen7DeviceNode
{
    /// <summary>
    /// Product types that belong to the Client group; this list is checked first by
    /// GetFwUpdateGroup.
    /// </summary>
    private readonly List<ProductTypeGen7> _clientDeviceTypes =
    [
        ProductTypeGen7.TimerClient
    ];

    /// <summary>
    /// Product types that belong to the Peripheral group; this list is checked last, after the
    /// timer types.
    /// </summary>
    private readonly List<ProductTypeGen7> _peripheralDeviceTypes =
    [
        ProductTypeGen7.BhmInOne,
        ProductTypeGen7.BhmInOneFamily,
        ProductTypeGen7.BhmLowBattery,
        ProductTypeGen7.BhmLowBatteryFamily,
        ProductTypeGen7.BhmPcbTest,
        ProductTypeGen7.BhmPcbTestFamily,
        ProductTypeGen7.BhmProduction,
        ProductTypeGen7.BhmProductionFamily,
        ProductTypeGen7.ConnectMcuBransonArtificialTime,
        ProductTypeGen7.ConnectMcuFrogArtificialTime,
        ProductTypeGen7.ConnectMcuBransonQualification,
        ProductTypeGen7.ConnectMcuFrogQualification,
        ProductTypeGen7.PsbMcu,
        ProductTypeGen7.PsbMax,
        ProductTypeGen7.TouchpadBranson,
        ProductTypeGen7.TouchpadFrog
    ];

    private byte? _address;
    private byte? _bus;
    private CancellationTokenSource? _cancellationTokenSource;
    private byte? _courseOwner;
    private TimingEventEnd? _end;
    private string? _fileName;
    private bool? _hasStart;
    private bool? _isBackup;
    private bool _isCancellable;
    private bool _isExpanded;
    private bool? _isPlugConnected;
    private bool _isSelected;
    private int? _laneCount;
    private int? _laneNumber;
    private SemanticVersion? _latestSemanticVersion;
    private Version? _latestVersion;
    private int _packetCount;
    private int _progress;
    private bool _updateAvailable;
    private string? _updateFailureReason;
    private FirmwareUpdateStatus _updateStatus;
    private int? _startingLaneNumber;
    private SemanticVersion? _firmwareSemanticVersion;

    public Gen7DeviceNodeFirmwareUpdate(Gen7DeviceNode node)
    {
        DeviceId = node.DeviceId;
        FirmwareVersion = node.FirmwareVersion;
        ProductType = node.ProductType;
        // The serial number list is copied through Clone rather than shared; it stays null if the
        // source has none.
        SerialNumberList = node.SerialNumberList?.Clone();

        // Each `as` cast yields null when the node is not that subtype, so the matching nullable
        // fields stay null. For example, a plain serial node gets Address and Bus but a null
        // IsBackup and a null IsPlugConnected.
        var serialNode = node as Gen7DeviceNodeSerial;
        Address = serialNode?.Address;
        Bus = serialNode?.Bus;
        End = serialNode?.End;
        CourseOwner = serialNode?.CourseOwner;
        LaneNumber = serialNode?.LaneNumber;

        var harnessNode = node as Gen7DeviceNodeSerialHarness;
        IsBackup = harnessNode?.IsBackup;
        StartingLaneNumber = harnessNode?.StartingLaneNumber;
        LaneCount = harnessNode?.LaneCount;
        HasStart = harnessNode?.HasStart;

        var connectNode = node as Gen7DeviceNodeSerialConnect;
        IsPlugConnected = connectNode?.IsPlugConnected;

        // The handler is attached after the fields are filled, so the assignments above raise no
        // relayed VersionString notification.
        PropertyChanged += OnPropertyChanged;
    }

    public byte? Address { get => _address; set => SetProperty(ref _address, value); }

    public byte? Bus { get => _bus; set => SetProperty(ref _bus, value); }

    public CancellationTokenSource? CancellationTokenSource { get => _cancellationTokenSource; set => SetProperty(ref _cancellationTokenSource, value); }

    public byte? CourseOwner { get => _courseOwner; set => SetProperty(ref _courseOwner, value); }

    public TimingEventEnd? End { get => _end; set => SetProperty(ref _end, value); }

    public string? FileName { get => _fileName; set => SetProperty(ref _fileName, value); }

    public SemanticVersion? FirmwareSemanticVersion
    {
        get => _firmwareSemanticVersion;
        set
        {
            if (!SetProperty(ref _firmwareSemanticVersion, value)) return;
            // VersionString reads this property, so its binding must be told to refresh as well.
            RaisePropertyChanged(nameof(VersionString));
        }
    }

    public FwUpdateGroup FwUpdateGroup => GetFwUpdateGroup();

    public bool? HasStart { get => _hasStart; set => SetProperty(ref _hasStart, value); }

    public bool? IsBackup { get => _isBackup; set => SetProperty(ref _isBackup, value); }

    public bool IsCancellable { get => _isCancellable; set => SetProperty(ref _isCancellable, value); }

    public bool IsExpanded { get => _isExpanded; set => SetProperty(ref _isExpanded, value); }

    public bool? IsPlugConnected { get => _isPlugConnected; set => SetProperty(ref _isPlugConnected, value); }

    public bool IsSelected { get => _isSelected; set => SetProperty(ref _isSelected, value); }

    public int? LaneCount { get => _laneCount; set => SetProperty(ref _laneCount, value); }

    public int? LaneNumber { get => _laneNumber; set => SetProperty(ref _laneNumber, value); }

    public SemanticVersion? LatestSemanticVersion
    {
        get => _latestSemanticVersion;
        set
        {
            if (!SetProperty(ref _latestSemanticVersion, value)) return;
            RaisePropertyChanged(nameof(LatestVersionString));
        }
    }

    public Version? LatestVersion
    {
        get => _latestVersion;
        set
        {
            if (!SetProperty(ref _latestVersion, value)) return;
            RaisePropertyChanged(nameof(LatestVersionString));
        }
    }

    /// <summary>
    /// Prefers the semantic version string, falls back to the plain Version string, and is null
    /// when neither is set.
    /// </summary>
    public string? LatestVersionString => LatestSemanticVersion?.ToString() ?? LatestVersion?.ToString();

    public int PacketCount { get => _packetCount; set => SetProperty(ref _packetCount, value); }

    public int Progress { get => _progress; set => SetProperty(ref _progress, value); }

    public int? StartingLaneNumber { get => _startingLaneNumber; set => SetProperty(ref _startingLaneNumber, value); }

    /// <summary>
    /// Unlike the two list fields, this is an expression-bodied property, so a new list is built on
    /// every read.
    /// </summary>
    private List<ProductTypeGen7> TimerDeviceTypes =>
    [
        ProductTypeGen7.Starter,
        ProductTypeGen7.District200Lane,
        ProductTypeGen7.Genesis200Lane,
        ProductTypeGen7.ColoradoBoldName,
        ProductTypeGen7.ColoradoBoldNon,
        ProductTypeGen7.District300M,
        ProductTypeGen7.Mondo,
        ProductTypeGen7.ArtificialTime,
        ProductTypeGen7.Judging,
        ProductTypeGen7.Training,
        ProductTypeGen7.WaterPolo,
        ProductTypeGen7.FourLine
    ];

    public bool UpdateAvailable { get => _updateAvailable; set => SetProperty(ref _updateAvailable, value); }

    public string? UpdateFailureReason { get => _updateFailureReason; set => SetProperty(ref _updateFailureReason, value); }

    public FirmwareUpdateStatus UpdateStatus { get => _updateStatus; set => SetProperty(ref _updateStatus, value); }

    /// <summary>
    /// Returns <see cref="SemanticVersion.ToString()" /> if <see cref="FirmwareSemanticVersion" /> is not null, otherwise returns <see cref="Version.ToString()" />.
    /// </summary>
    public string? VersionString => FirmwareSemanticVersion?.ToString() ?? FirmwareVersion?.ToString();

    /// <summary>
    /// The lists are checked in the order Client, Timer, Peripheral, and the first match wins. A
    /// product type found in none of them gives None.
    /// </summary>
    private FwUpdateGroup GetFwUpdateGroup()
    {
        if (_clientDeviceTypes.Contains(ProductType))
            return FwUpdateGroup.Client;
        if (TimerDeviceTypes.Contains(ProductType))
            return FwUpdateGroup.Timer;
        return _peripheralDeviceTypes.Contains(ProductType) ? FwUpdateGroup.Peripheral : FwUpdateGroup.None;
    }

    /// <summary>
    /// FirmwareVersion is declared on the base class, so its change is caught here to refresh
    /// VersionString, which falls back to it.
    /// </summary>
    private void OnPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(FirmwareVersion)) RaisePropertyChanged(nameof(VersionString));
    }

    /// <summary>
    /// DeviceId is printed as four-digit uppercase hex; for example, 255 becomes "00FF" followed by
    /// the product type.
    /// </summary>
    public override string ToString() => $"{DeviceId:X4} {ProductType}";
}
