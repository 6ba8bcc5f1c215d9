using System;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Properties;
using LanviTia.Gen7.Swimming.PaceClockW32.Services;
using LanviTia.Gen7.Swimming.WpfCommon.BaseClasses;
using LanviTia.WpfHelpers.Data;
using Microsoft.Extensions.Logging;
using Prism.Events;
using Unity;

namespace LanviTia.Gen7.Swimming.PaceClockW32.ViewModels;

/// <summary>
/// ShellWindowViewModel.
/// </summary>
public sealed class ShellWindowViewModel : ShellWindowViewModelBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ShellWindowViewModel" /> class.
    /// </summary>
    /// <param name="timerClientManager">The timer client manager.</param>
    /// <param name="dialogService">The dialog service.</param>
    /// <param name="eventAggregator">The event aggregator.</param>
    /// <param name="commandService">The command service.</param>
    /// <param name="logger">The logger.</param>
    [InjectionConstructor]
    public ShellWindowViewModel(ITimerClientManager timerClientManager, IDialogService dialogService, IEventAggregator eventAggregator,
        CommandService commandService, ILogger<ShellWindowViewModel> logger)
        : base(timerClientManager, dialogService, eventAggregator, commandService, logger)
    {
        // Produces a title such as "<ApplicationTitlePaceClock> v<FormattedVersion>". It is built
        // once here, so it does not follow a later change of culture.
        ApplicationTitle = Resources.ApplicationTitlePaceClock + " v" + SwimmingConstants.FormattedVersion;
    }

    /// <summary>
    /// Gets the pace clock command service.
    /// </summary>
    public CommandService PaceClockCommandService => (CommandService)_commandService;

    /// <summary>
    /// Processes the escape key.
    /// </summary>
    protected override void ProcessEscapeKey()
    {
    }

    /// <summary>
    /// Shows what's new.
    /// </summary>
    /// <param name="allowHide">Whether hiding is allowed.</param>
    protected override void ShowWhatsNew(bool allowHide)
    {
    }

    /// <summary>
    /// Updates the current time.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The event arguments.</param>
    protected override void TimerTick(object sender, EventArgs e)
    {
        // Called on each base timer tick; it uses local time, so the clock shows the machine's
        // time zone.
        Now = DateTime.Now;
    }
}
