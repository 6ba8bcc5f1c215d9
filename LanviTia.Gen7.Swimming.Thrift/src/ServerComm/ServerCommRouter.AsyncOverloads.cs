/*
 * Forwards the router's asynchronous operations to the Thrift Client, wrapping each one in
 * ExecuteInPolicyWithContextName with a fixed string that names the operation. The list reads
 * await the client, convert each Thrift item with an extension that also receives the parent
 * session or event, and build the list inside the delegate, so the conversion runs inside the same
 * policy execution. The write calls cast local enums to Thrift enums by numeric value, narrow
 * course and lane numbers to sbyte, and send times as ticks.
 */
#nullable enable
namespace LanviTia.Gen7.Swimming.Thrift.ServerComm;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.ServerCommGenerator.Attributes;
using LanviTia.Gen7.Swimming.Common.Settings;
using Microsoft.Extensions.Logging.Abstractions;
using Polly;
using LanviTia.Gen7.Swimming.Thrift.Extensions;
using LanviTia.Gen7.Swimming.Thrift.Types;
using Microsoft.Extensions.Logging;
using Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.Utilities;
using LanviTia.Gen7.Swimming.SharedData.Extensions;

public abstract partial class ServerCommRouter
{
	/// <summary>
	/// Queries by session.Id and gives the session to FromThriftSwimEvent for every returned item;
	/// an empty response gives an empty list.
	/// </summary>
	public Task<List<SwimEvent>> GetEventsForSessionAsync(Session session)
	{
		return ExecuteInPolicyWithContextName(async () =>
		{
			var responseEnumerable = await Client.GetEventsSequenceForSessionAsync(session.Id);
			return responseEnumerable.Select(d => d.FromThriftSwimEvent(session)).ToList();
		}, "GetEventsForSession");
	}

	/// <summary>
	/// Follows the same pattern as GetEventsForSessionAsync, keyed by swimEvent.Id, with the event
	/// handed to each converted heat.
	/// </summary>
	public Task<List<SwimHeat>> GetHeatsForEventAsync(SwimEvent swimEvent)
	{
		return ExecuteInPolicyWithContextName(async () =>
		{
			var responseEnumerable = await Client.GetHeatsForEventAsync(swimEvent.Id);
			return responseEnumerable.Select(d => d.FromThriftSwimHeat(swimEvent)).ToList();
		}, "GetHeatsForEvent");
	}
	/// <summary>
	/// The context name follows this method's name, GetRecordTimesForEvent, while the client call
	/// is GetRecordsForEventAsync.
	/// </summary>
	public Task<List<RecordTime>> GetRecordTimesForEventAsync(SwimEvent swimEvent)
	{
		return ExecuteInPolicyWithContextName(async () =>
		{
			var responseEnumerable = await Client.GetRecordsForEventAsync(swimEvent.Id);
			return responseEnumerable.Select(d => d.FromThriftRecordTime(swimEvent)).ToList();
		}, "GetRecordTimesForEvent");
	}

	/// <summary>
	/// courseId is narrowed to sbyte, so only values from -128 to 127 reach the server unchanged,
	/// and the swap state is cast by number, so both enums must keep matching values.
	/// </summary>
	public Task SetEventHeatHomeGuestSwapStateAsync(int courseId, EventHeatHomeGuestSwapState swapState)
	{
		return ExecuteInPolicyWithContextName(() => Client.SetEventHeatHomeGuestSwapStateAsync((sbyte)courseId, (ThriftEventHeatHomeGuestSwapState)swapState), "SetEventHeatHomeGuestSwapState");
	}

	public Task SetPoolDefaultsAsync(FirstLane firstLane, int lanesInPool, int poolLength, PoolUnit poolUnit, LaneMapping laneMapping, LaneMapping farEndLaneMapping, string alwaysOffLanesString)
	{
		return ExecuteInPolicyWithContextName(() => Client.SetPoolDefaultsAsync(
			(ThriftFirstLane)firstLane,
			lanesInPool,
			poolLength,
			(ThriftPoolUnit)poolUnit,
			(ThriftLaneMapping)laneMapping,
			(ThriftLaneMapping)farEndLaneMapping,
			alwaysOffLanesString), "SetPoolDefaults");
	}

	public Task SetScoreboardDisplayModeAsync(int courseId, ScoreboardState state)
	{
		return ExecuteInPolicyWithContextName(() => Client.SetScoreboardDisplayModeAsync((sbyte)courseId, (ThriftScoreboardState)state), "SetScoreboardDisplayMode");
	}

	public Task SavedRaceSetSplitTimeAsync(int heatId, int laneId, int splitId, TimingEventType type, TimeSpan? time)
	{
		// A null time is sent as long.MaxValue ticks; otherwise the TimeSpan's ticks are sent, so
		// 1.5 seconds becomes 15,000,000.
		return ExecuteInPolicyWithContextName(() => Client.SavedRaceSetSplitTimeAsync(heatId, laneId, splitId, (ThriftTimingEventType)type, time?.Ticks ?? long.MaxValue), "SavedRaceSetSplitTime");
	}

	public Task SavedRaceSetTimeAsync(int heatId, int laneId, TimingEventType type, TimeSpan? time)
	{
		// Encodes a null time as long.MaxValue, the same way SavedRaceSetSplitTimeAsync does, but
		// with no split index.
		return ExecuteInPolicyWithContextName(() => Client.SavedRaceSetTimeAsync(heatId, laneId, (ThriftTimingEventType)type, time?.Ticks ?? long.MaxValue), "SavedRaceSetTime");
	}

	/// <summary>
	/// Unlike most calls here, lane and courseId stay int rather than being narrowed to sbyte, and
	/// time is passed through as given.
	/// </summary>
	public Task SimulatorInjectEventAsync(int lane, TimingEventEnd eventEnd, TimingEventType eventType, bool isClosed, long time, int courseId)
	{
		return ExecuteInPolicyWithContextName(() => Client.SimulatorInjectEventAsync(lane, (ThriftTimingEventEnd)eventEnd, (ThriftTimingEventType)eventType, isClosed, time, courseId), "SimulatorInjectEvent");
	}

	public Task SimulatorInjectStartAsync(TimingEventEnd eventEnd, bool isClosed, long time, int courseId)
	{
		return ExecuteInPolicyWithContextName(() => Client.SimulatorInjectStartAsync((ThriftTimingEventEnd)eventEnd, isClosed, time, courseId), "SimulatorInjectStart");
	}

	public Task StartAdcStreamsAsync(int speed, InputStatusTestMode mode, int courseId)
	{
		return ExecuteInPolicyWithContextName(() => Client.StartAdcStreamsAsync(speed, (ThriftInputStatusTestMode)mode, (sbyte)courseId), "StartAdcStreams");
	}

	public Task UnlockIh232Async(ScoreboardOutputFlag outputFlag)
	{
		return ExecuteInPolicyWithContextName(() => Client.UnlockIh232Async((sbyte)outputFlag), "UnlockIh232");
	}

	/// <summary>
	/// realStartTime is sent as its ticks and the fourth argument is always 0; absoluteTimeStamp is
	/// cast from uint to int, so stamps above 2,147,483,647 fall outside the int range.
	/// </summary>
	public Task UpdateRaceStartTimeAsync(int courseId, TimingEventEnd end, DateTime realStartTime, uint absoluteTimeStamp)
	{
		return ExecuteInPolicyWithContextName(() => Client.UpdateRaceStartTimeAsync((sbyte)courseId, (ThriftTimingEventEnd)end, realStartTime.Ticks, 0, (int)absoluteTimeStamp), "UpdateRaceStartTime");
	}

	/// <summary>
	/// Converts its arguments the same way as UpdateRaceStartTimeAsync but calls the client's
	/// wrong-end variant.
	/// </summary>
	public Task UpdateRaceStartTimeWrongEndAsync(int courseId, TimingEventEnd end, DateTime realStartTime, uint absoluteTimeStamp)
	{
		return ExecuteInPolicyWithContextName(() => Client.UpdateRaceStartTimeWrongEndAsync((sbyte)courseId, (ThriftTimingEventEnd)end, realStartTime.Ticks, 0, (int)absoluteTimeStamp), "UpdateRaceStartTimeWrongEnd");
	}

	public Task ChangeCurrentRaceOptionsAsync(int courseId, RaceOptions raceOptions)
	{
		return ExecuteInPolicyWithContextName(() => Client.ChangeCurrentRaceOptiosnAsync((sbyte)courseId, (ThriftRaceOptions)raceOptions), "ChangeCurrentRaceOptions");
	}

	/// <summary>
	/// Without a type argument, this overload sends default(ThriftTimingEventType), which is the
	/// enum value zero. Both overloads share the context name ClearAdcLaneDevice.
	/// </summary>
	public Task ClearAdcLaneDeviceAsync(int courseId, TimingEventEnd eventEnd, int laneNumber)
	{
		return ExecuteInPolicyWithContextName(() => Client.ClearAdcLaneDeviceAsync((sbyte)courseId, (ThriftTimingEventEnd)eventEnd, (sbyte)laneNumber, default(ThriftTimingEventType)), "ClearAdcLaneDevice");
	}

	public Task ClearAdcLaneDeviceAsync(int courseId, TimingEventEnd eventEnd, int laneNumber, TimingEventType type)
	{
		return ExecuteInPolicyWithContextName(() => Client.ClearAdcLaneDeviceAsync((sbyte)courseId, (ThriftTimingEventEnd)eventEnd, (sbyte)laneNumber, (ThriftTimingEventType)type), "ClearAdcLaneDevice");
	}

	/// <summary>
	/// Awaits the client result through the policy and casts it to BackplaneType by numeric value.
	/// </summary>
	public async Task<BackplaneType> GetBackplaneTypeAsync()
	{
		return (BackplaneType)await ExecuteInPolicyWithContextName(async () => await Client.GetBackplaneTypeAsync(), "GetBackplaneType");
	}

	public async Task<PlatformType> GetPlatformTypeAsync()
	{
		// Passes the client task directly instead of wrapping it in an async lambda, and casts the
		// awaited result to PlatformType by numeric value.
		return (PlatformType)await ExecuteInPolicyWithContextName(() => Client.GetPlatformTypeAsync(), "GetPlatformType");
	}
}
