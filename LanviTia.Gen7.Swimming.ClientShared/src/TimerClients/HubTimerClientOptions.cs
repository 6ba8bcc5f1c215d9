using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using LanviTia.Gen7.Swimming.ClientShared.Interfaces;

namespace LanviTia.Gen7.Swimming.ClientShared.TimerClients;

/// <summary>
/// Options for the hub timer client. Every property has a usable default except the certificate
/// callback and the client certificate, which stay null unless set.
/// </summary>
public class HubTimerClientOptions : ITimerClientOptions {
	/// <summary>
	/// Custom check for the server certificate on a secure connection. It returns true to accept
	/// the certificate and is null unless a caller supplies one.
	/// </summary>
	public Func<X509Certificate,X509Chain,SslPolicyErrors,bool> ServerCertificateCustomValidationCallback { get; set; }
	public X509Certificate2 X509Certificate2 { get; set; }

    /// <summary>
    /// Options key taken from the client type name, so renaming HubTimerClient changes the key
    /// these options are registered under.
    /// </summary>
    public const string Name = nameof(HubTimerClient);

    /// <summary>
    /// In the format of: Organization;System Name guid;Secret
    /// </summary>
    /// <example> Organization;00000000-0000-0000-0000-000000000000;secret</example>
    public string AuthenticationSecret { get; set; } = "";

    /// <summary>
    /// When the timer does not send us any point information for this amount of time, we will request from the server the power level.
    /// 
    /// This prevents late timing connect issues.
    /// </summary>
    public TimeSpan PowerPollingInterval { get; set; } = TimeSpan.FromSeconds(10f);

    /// <summary>
    /// Specifies how long the hub client should wait before re-connecting after each connection failure.
    /// 0 means that the client will reconnect immediately after connection failures. 
    /// </summary>
    public TimeSpan[] ReconnectDelays { get; set; }= new TimeSpan[] { TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(10), TimeSpan.FromSeconds(20) };

    /// <summary>
    /// Sends the point/time when changed in the swimming timer client.
    /// </summary>
    public string SwimmingHubName { get; set; } = "Hub/Timer";

    /// <summary>
    /// Checks the api key is valid.
    /// </summary>
    public bool UseAuthentication { get; set; } = true;

    /// <summary>
    /// Tells us if we should use Secure web sockets (https://)
    /// </summary>
    public bool UseSsl { get; set; } = true;

    /// <summary>
    /// The maximum value the timer server update can reach when we use simulator time.
    /// </summary>
    /// <remarks>
    /// Simulator time happens when this computer is not on the timing network. When we are on the timing local area network
    /// the port that the SignalR client uses is forwarded to the time of day timer computer timing program.
    /// </remarks>
    public int TimerServerUpdateMaxScaledValue { get; set; } = 1000;

    /// <summary>
    /// Sets how long it takes the simulated timer to reach TimerServerUpdateMaxScaledValue.
    /// </summary>
    public TimeSpan TimerServerUpdateSimulatorTime { get; set; } = TimeSpan.FromMinutes(1.1);

    /// <summary>
    /// Port used for the hub connection. On the timing network this port is forwarded to the timer
    /// computer, so it must match that forwarding.
    /// </summary>
    public int Port { get; set; } = 7105;
}
