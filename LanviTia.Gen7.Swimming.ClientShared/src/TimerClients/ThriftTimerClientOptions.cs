/*
 * Default settings for the Thrift timer client. UpdateTimerAsync reads the two timer update values
 * to drive its simulated progress: 1.1 minutes, scaled to 1000. A 25-second upload simulator time
 * and a 10-second power polling interval are also set, and all of them are settable.
 */
using System;
using LanviTia.Gen7.Swimming.ClientShared.Interfaces;
using Microsoft.Extensions.Logging;

namespace LanviTia.Gen7.Swimming.ClientShared.TimerClients
{
    public class ThriftTimerClientOptions: ITimerClientOptions
    {
        public const string Name = "ThriftTimerClient";
        public TimeSpan TimerServerUpdateSimulatorTime { get; set; } = TimeSpan.FromMinutes(1.1);
        public int TimerServerUpdateMaxScaledValue { get; set; } = 1000;
        public TimeSpan FirmwareUploadServerPackageSimulatorTime { get; set; } = TimeSpan.FromSeconds(25);
        public TimeSpan PowerPollingInterval { get; set; } = TimeSpan.FromSeconds(10);
    }
}
