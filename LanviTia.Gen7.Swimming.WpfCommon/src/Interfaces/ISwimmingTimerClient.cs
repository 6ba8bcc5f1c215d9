using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.Interfaces;

namespace LanviTia.Gen7.Swimming.WpfCommon.Interfaces;

/// <summary>
/// A timer the race screens talk to: the common timer calls, the server's race and meet data
/// calls (ITimerSwimmingFunctions, ITimerSwimmingContextFunctions) and its log calls.
/// </summary>
public interface ISwimmingTimerClient : ITimerClient, ITimerSwimmingFunctions, ITimerSwimmingContextFunctions, ITimerLogFunctions
{
    /// <summary>
    /// Downloads the log the server gathered (GetLatestLogAsync) into the stream, reporting the
    /// bytes received and the total.
    /// </summary>
    Task DownloadLatestLog(IProgress<(long receivedBytes, long totalBytes)> progress, Stream destinationStream, CancellationToken ct = default);
}
