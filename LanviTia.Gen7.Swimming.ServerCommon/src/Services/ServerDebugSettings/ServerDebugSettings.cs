/*
 * Keeps one mutable ServerDebugSettings instance in step with bound configuration. The monitor
 * loads the options' current value at construction and again on every change notification, and
 * gates each saved field by the Version it was saved with. Consumers receive that same instance
 * through CurrentSettings, so they see later reloads without fetching it again.
 */
using System;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace LanviTia.Gen7.Swimming.ServerCommon.Services.ServerDebugSettings;

public class ServerDebugSettings : IServerDebugSettings {
    /// <summary>
    /// The Version that SkipPowerToggle requires, and the Version stamped on the live copy when a
    /// reset happens.
    /// </summary>
    public int CurrentVersion { get; } = 7;

    public bool DisableHyTekUsbToUsb { get; set; }

    public bool DisableServerSideSerialInterface { get; set; }

    public int HeartbeatDelay { get; set; }

    public bool LogFullBattery { get; set; }

    public bool LogMMData { get; set; }

    public int MMTimeout { get; set; }

    public bool NodeHeartbeatEnabled { get; set; }

    public bool SkipPowerToggle { get; set; }

    public int Version { get; set; }
}

public class ServerDebugSettingsMonitor : IServerDebugSettingsMonitor {
    private readonly ServerDebugSettings _currentSettings = new();

    private readonly ILogger<ServerDebugSettingsMonitor>? _logger;

    private readonly IOptionsMonitor<ServerDebugSettings> _options;

    public ServerDebugSettingsMonitor(IOptionsMonitor<ServerDebugSettings> options,
        ILogger<ServerDebugSettingsMonitor>? logger) {
        _options = options;
        _logger = logger;
        // Subscribing first and then loading CurrentValue leaves the live copy populated before
        // the constructor returns.
        _options.OnChange(ReloadDebugSettings);
        ReloadDebugSettings(options.CurrentValue);
    }

    public IServerDebugSettings CurrentSettings => _currentSettings;

    private void ReloadDebugSettings(ServerDebugSettings savedSettings) {
        // Each field is copied only when the saved Version reaches that field's threshold, and
        // otherwise falls back to false, 150 or 1000. For example, Version 6 with SkipPowerToggle
        // true still yields false, because that flag needs 7.
        _currentSettings.LogFullBattery = savedSettings.Version >= 1 && savedSettings.LogFullBattery;

        _currentSettings.DisableServerSideSerialInterface =
            savedSettings.Version >= 2 && savedSettings.DisableServerSideSerialInterface;

        _currentSettings.NodeHeartbeatEnabled = savedSettings.Version >= 3 && savedSettings.NodeHeartbeatEnabled;

        _currentSettings.LogMMData = savedSettings.Version >= 3 && savedSettings.LogMMData;

        if (savedSettings.Version >= 3)
            _currentSettings.MMTimeout = savedSettings.MMTimeout;
        else
            _currentSettings.MMTimeout = 150;

        if (savedSettings.Version >= 4)
            _currentSettings.HeartbeatDelay = savedSettings.HeartbeatDelay;
        else
            _currentSettings.HeartbeatDelay = 1000;

        _currentSettings.DisableHyTekUsbToUsb = savedSettings.Version >= 5 && savedSettings.DisableHyTekUsbToUsb;

        _currentSettings.SkipPowerToggle = savedSettings.Version >= 7 && savedSettings.SkipPowerToggle;

        // For any Version below 5, this block overrides everything above, so a Version 3 file with
        // MMTimeout 200 ends at 150. The live Version is assigned only in this branch.
        if (savedSettings.Version < 5) {
            _currentSettings.LogFullBattery = false;
            _currentSettings.DisableServerSideSerialInterface = false;
            _currentSettings.NodeHeartbeatEnabled = false;
            _currentSettings.LogMMData = false;
            _currentSettings.MMTimeout = 150;

            _currentSettings.HeartbeatDelay = 1000;

            _currentSettings.Version = _currentSettings.CurrentVersion;
        }

        _logger?.LogInformationWithCallerName("{0}", nameof(ReloadDebugSettings));
    }
}
