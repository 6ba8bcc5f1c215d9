using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.MMConnections.Services;

/// <summary>
/// Requests the timer has for the meet-management program, collected until it polls for them.
/// </summary>
public interface IMeetManagementApiNotificationService
{
    IEnumerable<ServerRequest> DequeueRequests();

    void EnqueueRequest(ServerRequest request);
}
