/*
 * Holds meet-management server requests in a concurrent queue for a consumer to drain, and drops
 * ones left waiting too long. Enqueueing validates the request type, stamps the request with the
 * current time and starts a one-shot timer. When that timer fires, it removes queued requests
 * stamped at or before that time, under the lock that dequeuing also takes. Draining is lazy: the
 * caller pulls requests one at a time as it enumerates.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using LanviTia.Gen7.Swimming.Common.Enums;


namespace LanviTia.Gen7.Swimming.MMConnections.Services;

public class MeetManagementApiNotificationService : IMeetManagementApiNotificationService
{
    /// <summary>
    /// Each request's timer fires once after this delay, so an undrained request is purged about
    /// five minutes after it was enqueued.
    /// </summary>
    private static readonly TimeSpan PurgeInterval = TimeSpan.FromMinutes(5);
    private ConcurrentQueue<InternalServerRequest> Requests { get; } = new();
    private readonly object RequestsLock = new();

    /// <summary>
    /// Each step takes the lock separately, so requests enqueued during enumeration can still be
    /// yielded; enumeration ends at the first empty check.
    /// </summary>
    public IEnumerable<ServerRequest> DequeueRequests()
    {
        while (TryDequeueRequest(out InternalServerRequest? request))
        {
            yield return request!.Request;
        }
    }

    private bool TryDequeueRequest(out InternalServerRequest? request)
    {
        lock (RequestsLock)
        {
            return Requests.TryDequeue(out request);
        }
    }

    public void EnqueueRequest(ServerRequest request)
    {
        switch (request.RequestType)
        {
            case RequestType.None:
                throw new ArgumentException("Request type cannot be None");
            case RequestType.HeatResults when request.HeatNumber is null:
            case RequestType.StartLists when request.HeatNumber is null:
                // Heat results and start lists without a heat number are rejected here, before the
                // general cases below.
                throw new ArgumentNullException("HeatNumber cannot be Null");
            case RequestType.TeamScores when request.HeatNumber is null:
                throw new ArgumentNullException("Format cannot be Null or None");
            case RequestType.HeatResults:
            case RequestType.StartLists:
            case RequestType.EventResults:
            case RequestType.TeamScores:
                DateTime timeStamp = DateTime.Now;
                // An infinite period makes the timer fire only once, with the timestamp passed as
                // its state.
                Timer timer = new(TimerCallback, timeStamp, PurgeInterval, Timeout.InfiniteTimeSpan);
                Requests.Enqueue(new(request,timer,timeStamp));
                break;
            default: throw new ArgumentOutOfRangeException();
        }
    }

    private void TimerCallback(object? state)
    {
        if (state is not DateTime timeStamp) return;
        lock (RequestsLock)
        {
            // Stops at the first request newer than the fired stamp; with requests stamped at
            // minute 0 and minute 2, the minute-0 timer removes only the first.
            while (Requests.TryPeek(out InternalServerRequest? oldestRequest) && oldestRequest.TimeStamp <= timeStamp)
            {
                Requests.TryDequeue(out _);
            }
        }
    }

    private record InternalServerRequest(ServerRequest Request, Timer Timer, DateTime TimeStamp);
}
