/*
 * Read-write settings for timer server updates: a maximum scaled value and a simulator time span.
 */
using System;

namespace LanviTia.Gen7.Swimming.WpfCommon.Interfaces;

public interface ITimerClientOptions
{
    int TimerServerUpdateMaxScaledValue { get; set; }

    TimeSpan TimerServerUpdateSimulatorTime { get; set; }
}
