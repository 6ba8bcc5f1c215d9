#region Using

#endregion


namespace LanviTia.Gen7.Swimming.ServerCommon.Interfaces;

/// <summary>
/// Battery and power-rail control for the timerboard. The Last* values hold the most recently
/// received samples rather than reading the hardware live.
/// </summary>
public interface IPowerControllerInterface : ITimerboardDevice, IDisposable
{
    #region Properties

    double Capacity { get; }

    bool IsBatteryLow { get; }

    ushort LastBatteryCharge { get; }

    double LastBatteryCurrent { get; }

    double LastBatteryPercentage { get; }

    double LastBatteryTemperature { get; }

    double LastBatteryVoltage { get; }

    bool LastChargingState { get; }

    bool LastExternalPowerState { get; }

    byte LastToradexStatusBits { get; }

    #endregion

    #region Methods

    /// <summary>
    /// Set's the controller to request the power os sample data
    /// </summary>
    /// <returns></returns>
    Task RequestPowerAdcs();

    /// <summary>
    /// Sending this request also re-enables polling, as noted at SetPowerPolling.
    /// </summary>
    Task RequestPowerState();

    /// <summary>
    /// Turns off both System and TC Power
    /// </summary>
    /// <param name="off"></param>
    Task SetMainPowerState(bool off);

    /// <summary>
    /// Sets both rails in one call: the TC/SC rail and the board rail.
    /// </summary>
    Task SetPower(bool tcScPowerOn, bool trdxPowerOn);

    Task SetPowerNotifyPin(bool high);

    /// <summary>
    /// If polling is disabled, then no need to request power state.  Sending a power state request will enable polling
    /// </summary>
    /// <param name="enable"></param>
    void SetPowerPolling(bool enable);

    Task SetToradexPowerState(bool off);

    #endregion
}
