/*
 * Holds the settings a hub timer client is built with: connection, authentication, certificate
 * checking, polling and reconnect timing, and the timing of simulated progress during a timer
 * server update. The manager passes its own instance into each hub client it creates.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using LanviTia.Gen7.Swimming.WpfCommon.Interfaces;

namespace LanviTia.Gen7.Swimming.WpfCommon.TimerClients;

public class HubTimerClientOptions : ITimerClientOptions
{
    public const string Name = "HubTimerClient";
    public string AuthenticationSecret { get; set; } = "";
    public Func<X509Certificate?, X509Chain?, SslPolicyErrors, bool>? ServerCertificateCustomValidationCallback { get; set; }
    /// <summary>
    /// The manager treats only an advertised port equal to this value as a hub timer. Any other
    /// port gets a default client.
    /// </summary>
    public int Port { get; set; } = 7105;
    public TimeSpan PowerPollingInterval { get; set; } = TimeSpan.FromSeconds(10);

    public TimeSpan[] ReconnectDelays  { get; set; } =
    {
        TimeSpan.FromSeconds(0),
        TimeSpan.FromSeconds(2),
        TimeSpan.FromSeconds(10),
        TimeSpan.FromSeconds(20)
    };

    public string SwimmingHubName { get; set; } = "Hub/Timer";

    public bool UseAuthentication { get; set; } = true;
    public bool UseSsl { get; set; } = true;
    public X509Certificate2? X509Certificate2 { get; set; }
    public int TimerServerUpdateMaxScaledValue { get; set; } = 1000;
    public TimeSpan TimerServerUpdateSimulatorTime { get; set; } = TimeSpan.FromMinutes(1.1);

}
