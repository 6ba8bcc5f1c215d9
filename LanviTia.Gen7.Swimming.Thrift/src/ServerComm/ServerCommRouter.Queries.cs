using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.FirmwareUpdateTypes;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.SemVer;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.Thrift.Extensions;
using Thrift.Transport.Client;

namespace LanviTia.Gen7.Swimming.Thrift.ServerComm;

/// <summary>
/// Client side of the communication that goes directly to the server
/// </summary>
public abstract partial class ServerCommRouter
{
    #region PowerState

    /// <summary>
    /// Calling this method will trigger the <see cref="PowerStateChanged"/>
    /// </summary>
    /// <returns></returns>
    public async Task GetPowerState()
    {
        // The result is delivered through PowerStateChanged rather than returned, so any
        // subscriber sees the same state that was read here.
        var state = await ExecuteInPolicyWithContextName(async () =>
        {
            var result = await Client.GetPowerStateAsync();
            return result.FromThriftPowerState();
        }, nameof(GetPowerState));

        // PowerStateChanged is raised only after the policy call returns; if every attempt fails
        // the exception propagates and no event fires, so callers must not wait on the event
        // without handling the task's fault.
        PowerStateChanged?.Invoke(this, new GenericEventArgs<PowerStateChangedEventInfo>(state));
    }

    #endregion PowerState


    #region GetBackplaneType

    /// <summary>
    /// Returns the BackplaneType as returned by the server.
    /// </summary>
    /// <returns></returns>
    public async Task<BackplaneType> GetBackplaneType()
    {
        var result = await ExecuteInPolicyWithContextName(async () =>
        {
            return await Client.GetBackplaneTypeAsync();
        }, nameof(GetBackplaneType));
        return result;
    }

    #endregion GetBackplaneType


    #region GetPlatformType

    /// <summary>
    /// Returns the <see cref="PlatformType"/> information
    /// </summary>
    /// <returns></returns>
    public async Task<PlatformType> GetPlatformType()
    {
        var result = await ExecuteInPolicyWithContextName(async () =>
        {
            return await Client.GetPlatformModeAsync();
        }, nameof(GetPlatformType));

        return result;
    }

    #endregion GetPlatformType






    #region GetConnectedDevices

    /// <summary>
    /// Return the list of attached devices, including the server itself
    /// </summary>
    /// <returns></returns>
    public async Task<List<Gen7DeviceNode>> GetConnectedDevices()
    {
        // Mapping to Gen7DeviceNode runs outside the policy, so a failure while converting a node
        // is not retried.
        var devices = (await ExecuteInPolicyWithContextName(() =>
            {
                return Client.GetConnectedDevicesAsync();
            }, nameof(GetConnectedDevices)))
            .Select(d => d.FromThriftDeviceNode())
            .ToList();

        // Now add ourselves into the list
        var myself = new Gen7DeviceNode
        {
            DeviceId = 0xFF01,
            ProductType = (ProductTypeGen7) 0xFF01,
            FirmwareVersion = SwimmingConstants.Version
        };
        // The list returned always has at least one entry, even when the server reports no
        // devices.
        devices.Add(myself);

        return devices;
    }

    #endregion GetConnectedDevices



    #region GetLatestLog

    /// <summary>
    /// Return the latest log as a chunk. The start log is chunk 1...the last chunk is a different size, 
    /// so you don't know what chunk you want until you have "opened" the log, so chunk #1 is always the
    /// starting point.
    ///
    /// Download it, update the UI, request the next one, etc. until you've retrieved them all.
    /// </summary>
    /// <param name="chunk"></param>
    /// <returns></returns>
    public async Task<byte[]> GetLatestLog(int chunk)
    {
        // Chunk numbering starts at 1; GetLatestLogChunkCount gives the count to request, and
        // chunk is passed to the server unchanged.
        return await ExecuteInPolicyWithContextName(() =>
        {
            return Client.GetLatestLogAsync(chunk);
        }, nameof(GetLatestLog));
    }

    #endregion GetLatestLog


    #region GetLatestDebugLog
    /// <summary>
    /// Gets the latest set of debug logs.  Note that the debug logs are reset each time the server starts up.
    /// </summary>
    /// <returns></returns>
    public async Task<byte[]> GetLatestDebugLog()
    {
        return await ExecuteInPolicyWithContextName(() =>
        {
            return Client.GetLatestDebugLogAsync();
        }, nameof(GetLatestDebugLog));
    }

    #endregion GetLatestDebugLog


    #region GetLatestLogChunkCount

    /// <summary>
    /// Returns the count of the number of chunks available for the latest log from the server, which is used 
    /// to then request each chunk to be transferred.
    /// </summary>
    /// <returns></returns>
    public async Task<int> GetLatestLogChunkCount()
    {
        return await ExecuteInPolicyWithContextName(() =>
        {
            return Client.GetLatestLogChunkCountAsync();
        }, nameof(GetLatestLogChunkCount));
    }

    #endregion GetLatestLogChunkCount


    #region GetCurrentSessionRawLogs

    /// <summary>
    /// Returns the combined raw log file for the identified session
    /// </summary>
    /// <returns></returns>
    public async Task<byte[]> GetCurrentSessionRawLogs()
    {
        return await ExecuteInPolicyWithContextName(() =>
        {
            return Client.GetCurrentSessionRawLogsAsync();
        }, nameof(GetCurrentSessionRawLogs));
    }

    #endregion GetCurrentSessionRawLogs


    #region GetProductionLogData

    /// <summary>
    /// Returns the values being logged by the server for the running race.  Used only for testing.
    /// </summary>
    /// <returns></returns>
    public async Task<ProductionLogData> GetProductionLogData()
    {
        return await ExecuteInPolicyWithContextName(async () =>
        {
            var data = await Client.GetProductionLogDataAsync();
            return data.FromThriftProductionLogData();
        }, nameof(GetProductionLogData));
    }

    #endregion GetProductionLogData



    #region GetServerVersion

    /// <summary>
    /// Requests the server return it's version information.
    /// </summary>
    /// <returns></returns>
    public async Task<string> GetServerVersion()
    {
        return await ExecuteInPolicyWithContextName(() =>
        {
            return Client.GetServerVersionAsync();
        }, nameof(GetServerVersion));
    }

    #endregion GetServerVersion


    #region GetServerSemanticVersion

    /// <summary>
    /// The string from the server is parsed only after the policy call has succeeded, so a parse
    /// failure in the SemanticVersion constructor is not retried.
    /// </summary>
    public async Task<SemanticVersion> GetServerSemanticVersion()
    {
        // Both the remote call and the SemanticVersion construction must finish before the value
        // is returned; the server's string is not kept.
        return new SemanticVersion(
            await ExecuteInPolicyWithContextName(async () =>
            {
                var result = await Client.GetServerSemanticVersionAsync();
                return result;
            }, nameof(GetServerSemanticVersion)));
    }


    #endregion /GetServerSemanticVersion


    #region GetServerAssemblies

    /// <summary>
    /// Gets the assembly information for the loaded server components
    /// </summary>
    /// <returns></returns>
    public async Task<List<LoadedAssemblyInfo>> GetServerAssemblies()
    {
        return await ExecuteInPolicyWithContextName(async () =>
        {
            // Here the mapping runs inside the policy delegate, so a conversion failure makes the
            // whole remote call go through the retry policy again.
            var list = (await Client.GetServerAssembliesAsync())
                .Select(a => a.FromThriftLoadedAssemblyInfo())
                .ToList();

            return list;
        }, nameof(GetServerAssemblies));
    }

    #endregion GetAssemblyVersions


    #region GetSataSpeedTestResults

    /// <summary>
    /// Returns the speed test results as a JSON string value
    /// </summary>
    /// <returns></returns>
    public async Task<string> GetSataSpeedTestResults()
    {
        return await ExecuteInPolicyWithContextName(() =>
        {
            return Client.GetSataSpeedTestResultAsync();
        }, nameof(GetSataSpeedTestResults));
    }

    #endregion GetSataSpeedTestResults


    #region GetSerialConfigFile

    /// <summary>
    /// This call is not wrapped in ExecuteInPolicyWithContextName, so a transport failure reaches
    /// the caller on the first attempt with no retry.
    /// </summary>
    public Task<byte[]> GetSerialConfigFile()
    {
        return Client.GetCurrentSerialConfigFileAsync();
    }

    #endregion GetSerialConfigFile


    #region Meets & Sessions

    #region GetMeetsWithSessions

    /// <summary>
    /// Returns a list of the meets with their sessions
    /// </summary>
    /// <returns></returns>
    public async Task<List<SwimMeet>> GetMeetsWithSessions()
    {
        // The Select is deferred and runs only at ToList below, outside the policy, so a mapping
        // failure there is not retried.
        var meets = (await ExecuteInPolicyWithContextName(() =>
        {
            return Client.GetMeetsWithSessionsAsync();
        }, nameof(GetMeetsWithSessions)))
        .Select(m => m.FromThriftSwimMeet());

        var result = meets.ToList();

        return result;
    }

    /// <summary>
    /// Gets the Session specified by ID from the server.
    /// </summary>
    /// <param name="sessionId"></param>
    /// <returns></returns>
    public async Task<Session> GetSession(int sessionId)
    {
        var session = await ExecuteInPolicyWithContextName(async () =>
        {
            var s = (await Client.GetSessionAsync(sessionId))
                .FromThriftSession();
            return s;
        }, nameof(GetSession));

        // The meet is fetched in a second, separately retried call; if the first call gives null,
        // no meet request is made and null is returned.
        if (session != null)
        {
            // Both calls use the GetSession context name, so policy logging cannot tell the
            // session lookup from the meet lookup.
            session.SwimMeet =  await ExecuteInPolicyWithContextName(async () =>
            {
                var meet = (await Client.GetSwimMeetAsync(session.SwimMeetId)).FromThriftSwimMeet();
                return meet;
            }, nameof(GetSession));
        }

        return session;
    }


    #endregion /GetSession

    #region GetSessions

    /// <summary>
    /// This method returns the list of Sessions for the passed Meet.
    /// </summary>
    /// <param name="meet"></param>
    /// <returns></returns>
    public async Task<List<Session>> GetSessions(SwimMeet meet)
    {
        var list = (await ExecuteInPolicyWithContextName(() =>
        {
            // meet must not be null; meet.Id is read inside the delegate, so a null meet throws
            // within the policy on each attempt.
            return Client.GetSessionsAsync(meet.Id);
        }, nameof(GetSessions)))
        .Select(t => t.FromThriftSession(meet))
        .ToList();

        return list;
    }
    #endregion GetSessions


    #region GetEventsSequenceForSession

    /// <summary>
    /// Gets a list of SwimEvents identified by a Session
    /// </summary>
    /// <param name="session"></param>
    /// <returns></returns>
    public Task<List<SwimEvent>> GetEventsSequenceForSession(Session session)
    {
        return ExecuteInPolicyWithContextName(async () =>
        {
            // session must not be null; its Id is read inside the policy delegate, and each event
            // is mapped with the passed session.
            var list = (await Client.GetEventsSequenceForSessionAsync(session.Id))
                .Select(t => t.FromThriftSwimEvent(session))
                .ToList();

            return list;
        }, nameof(GetEventsSequenceForSession));
    }


    #endregion GetEventsSequenceForSession


    #region GetHeatsForEvent

    /// <summary>
    /// Gets a list of Heats identified by a SwimEvent.  This happens rarely because
    /// we usually have that data already about a heat.
    /// </summary>
    /// <param name="swimEvent"></param>
    /// <returns></returns>
    public Task<List<SwimHeat>> GetHeatsForEvent(SwimEvent swimEvent)
    {
        return ExecuteInPolicyWithContextName(async () =>
        {
            // swimEvent must not be null, and every heat is mapped against the passed event.
            var list = (await Client.GetHeatsForEventAsync(swimEvent.Id))
                .Select(t => t.FromThriftSwimHeat(swimEvent))
                .ToList();

            return list;
        }, nameof(GetHeatsForEvent));
    }

    #endregion GetHeatsForEvent


    #endregion Meets & Sessions



    #region GetFactoryDefaults

    /// <summary>
    /// Returns the system defaults as stored in the executing assembly
    /// </summary>
    /// <returns></returns>
    public Task<SwimmingSettings> GetFactoryDefaults()
    {
        // The policy call is started on a thread-pool thread, so the caller's synchronization
        // context is not captured for the start of the call.
        return Task.Run(() =>
            ExecuteInPolicyWithContextName(async () =>
            {
                var result = await Client.GetFactoryDefaultsAsync();
                return result.FromThriftSwimmingSettings();
            }, nameof(GetFactoryDefaults)));
    }

    #endregion GetFactorySettings


    #region GetSettings

    /// <summary>
    /// Gets the SystemSettings from the server
    /// </summary>
    /// <returns></returns>
    public Task<SwimmingSettings> GetSettings()
    {
        return ExecuteInPolicyWithContextName(async () =>
        {
            var result = await Client.GetSettingsAsync();
            return result.FromThriftSwimmingSettings();
        }, nameof(GetSettings));
    }

    #endregion GetSettings





    #region Timer Features


    #region GetCurrentCourseConfig

    /// <summary>
    /// Gets the current course configuration from the server
    /// </summary>
    /// <param name="courseId"></param>
    /// <returns></returns>
    public Task<int> GetCurrentCourseConfig(int courseId)
    {
        return ExecuteInPolicyWithContextName(() =>
        {
            // courseId is cast to sbyte without a range check, so values outside -128..127 wrap;
            // for example 200 is sent as -56. The same cast applies to every courseId and
            // laneNumber sent below.
            return Client.GetSerialCourseConfigAsync((sbyte) courseId);
        }, nameof(GetCurrentCourseConfig));
    }

    #endregion GetCurrentCourseConfig



    #region GetLastCompletedSwimHeat

    /// <summary>
    /// Gets the current swim heat from the server
    /// </summary>
    /// <returns></returns>
    public Task<SwimHeat> GetLastCompletedSwimHeat(int courseId)
    {
        return ExecuteInPolicyWithContextName(async () =>
        {
            var heat = (await Client.GetLastCompletedSwimHeatAsync((sbyte) courseId))
                .FromThriftSwimHeat();
            return heat;
        }, nameof(GetLastCompletedSwimHeat));
    }

    /// <summary>
    /// Gets the SwimEvent currently stored on the server
    /// </summary>
    /// <param name="courseId"></param>
    /// <returns></returns>
    public Task<SwimEvent> GetCurrentSwimEvent(int courseId)
    {
        return ExecuteInPolicyWithContextName(async () =>
        {
            var e = (await Client.GetCurrentSwimEventAsync((sbyte) courseId))
                .FromThriftSwimEvent();
            return e;
        }, nameof(GetCurrentSwimEvent));
    }

    /// <summary>
    /// Returns the SwimHeat currently stored on the server
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="includeLanes"></param>
    /// <param name="includeSplits"></param>
    /// <returns></returns>
    public Task<SwimHeat> GetCurrentSwimHeat(int courseId, bool includeLanes, bool includeSplits)
    {
        return ExecuteInPolicyWithContextName(async () =>
            {
                var heat = (await Client.GetCurrentSwimHeatAsync((sbyte) courseId, includeLanes, includeSplits))
                    .FromThriftSwimHeat();
                return heat;
            }, nameof(GetCurrentSwimHeat));
    }

    /// <summary>
    /// Returns the LaneStatus information for the current heat
    /// </summary>
    /// <param name="courseId"></param>
    /// <returns></returns>
    public async Task<List<ServerLaneStatus>> GetCurrentSwimHeatStatus(int courseId)
    {
        // The lane statuses are mapped after the policy call completes, so a mapping failure is
        // not retried.
        var list = (await ExecuteInPolicyWithContextName(async () =>
        {
            return await Client.GetCurrentSwimHeatStatusAsync((sbyte) courseId);
        }, nameof(GetCurrentSwimHeatStatus)))
        .Select(s => s.FromThriftLaneStatus())
        .ToList();

        return list;
    }

    #endregion GetLastCompletedSwimHeat



    #region GetCourseNumberAssignment

    /// <summary>
    /// Determines the course number that the current device is assigned
    /// </summary>
    /// <returns></returns>
    public Task<int> GetCourseNumberAssignment()
    {
        // Task.Run with an async delegate unwraps to Task<int>, so the caller awaits the server
        // result rather than a nested task.
        return Task.Run(() =>
        {
            return ExecuteInPolicyWithContextName(() =>
            {
                return Client.GetCourseNumberAssingmentAsync();
            }, nameof(GetCourseNumberAssignment));
        });
    }

    #endregion GetCourseNumberAssignment




    #region GetRecordsForEvent

    /// <summary>
    /// Returns a list of the RecordTimes for the passed event
    /// </summary>
    /// <param name="swimEvent"></param>
    /// <returns></returns>
    public Task<List<RecordTime>> GetRecordsForEvent(SwimEvent swimEvent)
    {
        return ExecuteInPolicyWithContextName(async () =>
        {
            // swimEvent must not be null; its Id is read inside the policy delegate.
            var list = (await Client.GetRecordsForEventAsync(swimEvent.Id))
                .Select(t => t.FromThriftRecordTime())
                .ToList();

            return list;
        }, nameof(GetRecordsForEvent));
    }


    #endregion GetRecordsForEvent

    #region GetRawLogForEventHeat

    /// <summary>
    /// Returns the MxL file that was stored for the passed event and heat
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="raceNumber"></param>
    /// <returns></returns>
    public Task<byte[]> GetRawLogForEventHeat(int courseId, int raceNumber)
    {
        return ExecuteInPolicyWithContextName(() =>
        {
            return Client.GetRawLogForEventHeatAsync((sbyte) courseId, raceNumber);
        }, nameof(GetRawLogForEventHeat));
    }

    #endregion GetRawLogForEventHeat

    #region GetCurrentEventHeat
    /// <summary>
    /// Asks the server for the current event and heat
    /// </summary>
    public async Task<(int? eventNumber, int? heatNumber, bool? alreadyUsed)> GetCurrentEventHeat(int courseId)
    {
        var info = await ExecuteInPolicyWithContextName(() =>
        {   
            return Client.GetCurrentEventHeatAsync((sbyte)courseId);
        }, nameof(GetCurrentEventHeat));

        // Each tuple member is null when the server returns no info, so callers must handle all
        // three being null together.
        return (info?.EventNumber,  info?.HeatNumber, info?.AlreadyUsed);
    }
    #endregion GetCurrentEventHeat


    #region GetCurrentLaneData

    /// <summary>
    /// Returns the latest lane data for the identified course and lane
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="laneNumber"></param>
    /// <returns></returns>
    public Task<Lane> GetCurrentLaneData(int courseId, int laneNumber)
    {
        // Task.Run unwraps the inner Task<Lane>, so awaiting this gives the lane, not a task.
        return Task.Run(() =>
        {
            return ExecuteInPolicyWithContextName(async () =>
            {
                var tLane = await Client.GetCurrentLaneDataAsync((sbyte) courseId, (sbyte) laneNumber);
                var lane = tLane.FromThriftLane();
                return lane;
            }, nameof(GetCurrentLaneData));
        });
    }

    #endregion GetCurrentLaneData


    #region GetLaneDetectionStatus

    /// <summary>
    /// Returns the desired information as to whether or not the server has detected an input signal on the current hardware
    /// </summary>
    /// <param name="courseId"></param>
    /// <returns></returns>
    public Task<List<LaneInputDetectionStatus>> GetLaneDetectionStatus(int courseId)
    {
        return Task.Run(() =>
        {
            return ExecuteInPolicyWithContextName(async () =>
            {
                var values = (await Client.GetLaneDetectionStatusAsync((sbyte)courseId))
                    .Select(v => v.FromThriftLaneInputDetectionStatus())
                    .ToList();
                return values;
            }, nameof(GetLaneDetectionStatus));
        });
    }

    #endregion GetLaneDetectionStatus


    #region GetHardwareVersions

    /// <summary>
    /// Asks the backplane for a list of the detected hardware, including the PSOC processors, FPGA
    /// and main tiva processor
    /// </summary>
    /// <returns></returns>
    public Task<List<HardwareVersionInfo>> GetHardwareVersions()
    {
        return ExecuteInPolicyWithContextName(async () =>
        {
            var versions = (await Client.GetHardwareVersionsAsync())
                .Select(thv => thv.FromThriftHardwareVersionInfo())
                .ToList();
            return versions;
        }, nameof(GetHardwareVersions));
    }

    #endregion GetHardwareVersions


    #region GetHeatId

    /// <summary>
    /// Gets the Id of the indicated SwimHeat.
    /// </summary>
    /// <param name="sessionId"></param>
    /// <param name="eventNumber"></param>
    /// <param name="heatNumber"></param>
    /// <returns></returns>
    public Task<int> GetHeatId(int sessionId, int eventNumber, int heatNumber)
    {
        return Task.Run(() =>
        {
            return ExecuteInPolicyWithContextName(() =>
            {
                // The Task is returned without await inside the policy delegate, so the policy
                // sees the task itself; failures surface when the task is awaited rather than
                // inside the delegate body.
                var id = Client.GetHeatIdAsync(sessionId, eventNumber, heatNumber);
                return id;
            }, nameof(GetHeatId));
        });
    }


    #endregion GetHeatId


    #region GetHeatIdByRaceNumber

    /// <summary>
    /// Gets the unique identifier of the SwimHeat identified by the passed values
    /// </summary>
    /// <param name="sessionId"></param>
    /// <param name="raceNumber"></param>
    /// <returns></returns>
    public Task<int> GetHeatIdByRaceNumber(int sessionId, int raceNumber)
    {
        return Task.Run(() =>
        {
            return ExecuteInPolicyWithContextName(() =>
            {
                // As with GetHeatId, the task is passed back to the policy without being awaited
                // here.
                var result = Client.GetHeatIdByRaceNumberAsync(sessionId, raceNumber);
                return result;
            }, nameof(GetHeatIdByRaceNumber));
        });
    }

    #endregion GetHeatIdByRaceNumber


    #region GetStartList

    /// <summary>
    /// Retrieves the StartList for the specified course, event, and heat from the server.
    /// </summary>
    /// <param name="courseId">The course ID.</param>
    /// <param name="eventNumber">The event number.</param>
    /// <param name="heatNumber">The heat number.</param>
    /// <returns>A Task that represents the asynchronous operation. The task result contains the StartList.</returns>
    public async Task<StartList> GetStartList(int courseId, int eventNumber, int heatNumber)
    {
        // Like GetSerialConfigFile, this goes straight to the client without the retry policy, so
        // one failed call faults the returned task.
        var thriftStartList = await Client.GetStartListAsync((sbyte) courseId, eventNumber, heatNumber);
        return thriftStartList.FromThriftStartList();
    }

    #endregion GetStartList


    #endregion Timer Features
}
