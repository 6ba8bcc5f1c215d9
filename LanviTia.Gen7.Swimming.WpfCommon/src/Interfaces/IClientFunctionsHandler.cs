using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.WpfCommon.Interfaces;

/// <summary>
/// Receives what the timer server pushes to its clients (one method per server notification),
/// plus the connection state changes the timer clients report themselves.
/// </summary>
public interface IClientFunctionsHandler : IClientFunctions
{
    Task ConnectionStateChanged(ConnectionStateInfo info);
}
