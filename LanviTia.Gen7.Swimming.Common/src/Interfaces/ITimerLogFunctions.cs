/*
 * Fetches timer logs. Three methods stream DataPacket items and take a CancellationToken, while
 * GetLatestLogAsync takes an optional date range, with both ends nullable, and returns no data
 * through its Task.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Swimming.Common.Interfaces;

public interface ITimerLogFunctions
{
	IAsyncEnumerable<DataPacket> GetCurrentSessionRawLogsAsync(CancellationToken ct);
	IAsyncEnumerable<DataPacket> GetLatestDebugLogAsync(CancellationToken ct);
	Task GetLatestLogAsync(System.DateTime? startDate, System.DateTime? endDate);
	IAsyncEnumerable<DataPacket> GetStartupDiagnosticsZipAsync(CancellationToken ct);
}
