namespace LanviTia.Gen7.Swimming.WpfCommon.Interfaces;

/// <summary>
/// Client settings the timer services read.
/// </summary>
public interface IClientSettings
{
    /// <summary>
    /// True when the client was started in demo mode, against a local simulated server.
    /// </summary>
    bool IsDemo { get; }
}
