/*
 * Wraps an ITimerClient for binding and exposes state derived from it: whether it can connect, a
 * short version string, whether it has hub-only capabilities, and whether firmware versions
 * mismatch. It also provides a command that sends a chosen brush colour to the timer's arch
 * lights. The derived properties are computed on each read from TimerClient. For that reason, the
 * TimerClient setter raises a change notification for every one of them whenever the client
 * actually changes.
 */
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.WpfCommon.TimerClients;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Media;
using Color = System.Windows.Media.Color;

namespace LanviTia.Gen7.Swimming.WpfCommon.ViewModels;

public class TimerClientViewModel(ITimerClient timerClient): BindableBase
{
    #region Instance Variables
    private DelegateCommand<SolidColorBrush>? _changeArcColorCommand;
    private ITimerClient? _timerClient = timerClient;

    #endregion
    #region Instance Properties

    public bool CanConnect
    {
        // Connectable whenever the client reports server info.
        get { return null != TimerClient?.ServerInfo; }
    }

    public DelegateCommand<SolidColorBrush> ChangeArcColorCommand
    {
        get
        {
            // Created on first access and reused afterwards.
            return _changeArcColorCommand ??= new DelegateCommand<SolidColorBrush>(ChangeArcColor);
        }
    }

    public string? FormattedVersion
    {
        get { return TimerClient?.ServerInfo?.Version?.ToString(3); }
    }

    public bool HasExtendedCapabilities
    {
        // This needs both server info and the HubTimerClient concrete type.
        get { return CanConnect && TimerClient is HubTimerClient; }
    }

    public bool? IsFirmwareUpdateRequired
    {
        get
        {
            var mismatches = TimerClient.VersionMismatches;
            // Null when the client has no mismatch list, false for an empty list, and true if the
            // list has any entries.
            return mismatches?.Any();
        }
    }

    public bool IsManuallyCreated { get; init; }

    public static List<SolidColorBrush> TimerArcBrushes
    {
        get
        {
            // Each read builds new brush objects from the six colours.
            return TimerArcColors.Select(color => new SolidColorBrush(color)).ToList();
        }
    }

    private static List<Color> TimerArcColors { get; } =
    [
        Color.FromRgb(255, 0, 0),
        Color.FromRgb(255, 255, 0),
        Color.FromRgb(0, 255, 0),
        Color.FromRgb(0, 0, 255),
        Color.FromRgb(255, 0, 255),
        Color.FromRgb(0, 255, 255)
    ];

    public ITimerClient? TimerClient
    {
        get { return _timerClient; }
        set
        {
            // SetProperty returns false when the value is unchanged, and then no dependent
            // notifications are raised.
            if (!SetProperty(ref _timerClient, value))
                return;

            RaisePropertyChanged(nameof(FormattedVersion));
            RaisePropertyChanged(nameof(CanConnect));
            RaisePropertyChanged(nameof(HasExtendedCapabilities));
            RaisePropertyChanged(nameof(IsFirmwareUpdateRequired));
        }
    }

    #endregion

    #region Instance Methods

    private void ChangeArcColor(SolidColorBrush brush)
    {
        try
        {
            // Only the R, G and B channels are sent, in single-colour mode; alpha is dropped.
            var info = new SetArcLightsColorInfo(Common.Enums.ArchLights.SingleColorOn, brush.Color.R, brush.Color.G, brush.Color.B);
            // The call is not awaited; any exception thrown while building the info or starting
            // the call is swallowed, so the command does not throw to the UI.
            _timerClient.SetArchLightsColorAsync(info);
        }
        catch (Exception)
        {
            // ignored
        }
    }

    #endregion
}
