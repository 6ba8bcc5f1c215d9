/*
 * Serves the timing console's swimming requests by checking each one and passing it to the right
 * back-end service: the system controller, the single ServerCourseController, the ADC stream
 * controller, the scoreboard and timing controllers, the repository, the UDP listener or the Prism
 * event aggregator. Most course-scoped methods first compare the request's CourseId with
 * ServerCourseController.CourseId and reject a mismatch with an ArgumentException.
 * ServerCourseController is the shared state behind most calls, so it must be assigned before any
 * course-checked request arrives. Heat posting uses the controller's live data while a race runs,
 * and otherwise falls back to heats reloaded from the repository.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Unity;
using Prism.Events;
using Microsoft.Extensions.Logging;
using System.IO.Ports;
using LanviTia.Gen7.Swimming.Common;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Extensions;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Interfaces;
using LanviTia.Gen7.Swimming.Common.PubSubEvents;
using LanviTia.Gen7.Swimming.Common.Exceptions;
using LanviTia.Gen7.Swimming.ServerCommon.Interfaces;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.Logging;
using LanviTia.Gen7.Swimming.Logging.Helpers;
using LanviTia.Gen7.Swimming.Logging.Server;
using LanviTia.Gen7.Swimming.MMConnections.Services;
using LanviTia.Gen7.Swimming.ServerCommon.Helpers;
using LanviTia.Gen7.Swimming.DataAccess;
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;

namespace LanviTia.Gen7.Swimming.NetworkModule.Services;

public class TimerSwimmingFunctionsService : ITimerSwimmingFunctions
{
    #region Error Messages

    /// <summary>
    /// Filled in by NewCourseNotRegisteredException with the request's course id; for example, id 3
    /// gives "Course 3 Not Registered".
    /// </summary>
    private const string ErrorCourseNotRegistered = @"Course {0} Not Registered";
    private const string ErrorCourseRequestOutOfRange = @"Requested Course Id exceeds configured course count";
    private const string ErrorInvalidEvent = @"Event number {0} invalid";
    private const string ErrorInvalidHeat = @"Heat number {0} invalid";
    /// <summary>
    /// Formatted with a type name and an id; for example, nameof(SwimHeat) and 42 give "SwimHeat 42
    /// not found". It is used when a heat lookup returns null.
    /// </summary>
    private const string ErrorNotFound = @"{0} {1} not found";

    #endregion

    /// <summary>
    /// 1024 * 1024 = 1,048,576 bytes, the chunk size passed to StreamFileAsAsyncEnumerable when
    /// GetRawLogForEventHeatAsync streams a zipped log.
    /// </summary>
    private                const                              int   LogChunkSize              = ( 1024 * 1024 );
    private readonly       IEventAggregator                         _eventAggregator;
    private readonly       ILogger<TimerSwimmingFunctionsService>   _logger;
    private readonly       IServerSystemController                  _systemController;
    /// <summary>
    /// Receives the complete-results and team-score requests, which reach it with no course check
    /// and no trace logging.
    /// </summary>
    private readonly       BaseMeetMgmtAlphaService                 _udpListener;

    /// <summary>
    /// Unity supplies these required services through the constructor. The three
    /// [OptionalDependency] properties below are set afterwards by property injection and stay null
    /// when nothing is registered for them. ServerCourseController is not set here at all.
    /// </summary>
    public TimerSwimmingFunctionsService( IGenericRepository<SwimmingContext> swimmingRepository, IServerSystemController systemController,
                                          IEventAggregator eventAggregator, BaseMeetMgmtAlphaService udpListener,
                                          ILogger< TimerSwimmingFunctionsService > logger )
    {
        SwimmingRepository = swimmingRepository;
        _systemController = systemController;
        _eventAggregator = eventAggregator;
        _udpListener = udpListener;
        _logger = logger;
    }

    private IAdcStreamController? _adcStreamController;

    /// <summary>
    /// Every read while the backing field is null logs a warning and then returns null. Call sites
    /// that dereference it with ! therefore rely on the ADC stream controller having been resolved.
    /// </summary>
    [ OptionalDependency ]
    public IAdcStreamController? AdcStreamController
    {
        get
        {
            if( _adcStreamController is null )
                _logger.LogWarning( @"AdcStreamController was not resolved. There will be unexpected results" );

            return _adcStreamController;
        }
        set => _adcStreamController = value;
    }

    private IScoreboardControllerInterface? _scoreboardControllerInterface;

    /// <summary>
    /// Same pattern as AdcStreamController: each read while unresolved logs a warning, and callers
    /// using ! rely on it being set.
    /// </summary>
    [ OptionalDependency ]
    public IScoreboardControllerInterface? ScoreboardControllerInterface
    {
        get
        {
            if( _scoreboardControllerInterface is null )
                _logger.LogWarning( @"ScoreboardControllerInterface was not resolved. There will be unexpected results" );

            return _scoreboardControllerInterface;
        }
        set => _scoreboardControllerInterface = value;
    }

    /// <summary>
    /// The one course this service accepts. IsCourseIdRegistered compares every checked request
    /// with its CourseId, and most course methods forward to it. The setter is internal, so only
    /// code in this assembly assigns it, and that must happen before any course-checked call.
    /// </summary>
    public IServerCourseController? ServerCourseController { get; internal set; }

    /// <summary>
    /// Source of user settings and stored heats. Heats are fetched read-only with Lanes and
    /// SwimEvent included, so posting gets a heat together with its event.
    /// </summary>
    private IGenericRepository<SwimmingContext> SwimmingRepository { get; }

    private ITimingControllerInterface? _timingControllerInterface;

    /// <summary>
    /// GetTimerVoltagesAsync checks this property for null. The other methods that use it
    /// dereference it directly, so they depend on it having been resolved.
    /// </summary>
    [ OptionalDependency ]
    public ITimingControllerInterface? TimingControllerInterface
    {
        get
        {
            if( _timingControllerInterface is null )
                _logger.LogWarning( @"TimingControllerInterface was not resolved. There will be unexpected results from TimerServerFunctionsService" );

            return _timingControllerInterface;
        }
        set => _timingControllerInterface = value;
    }

    #region Interface members

    /// <summary>
    /// Convert.ToByte narrows the id for the system controller and throws OverflowException outside
    /// 0 to 255. Only an id that matches the registered course reaches this line.
    /// </summary>
    public Task ActivateCourseAsync( ActivateCourseInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );

        // This method is not async, so the ArgumentException is thrown at call time rather than
        // stored in the returned task. Methods that use Task.FromException report the mismatch
        // only when their task is awaited.
        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return _systemController.ActivateCourse( Convert.ToByte( request.CourseId ) );
    }

    public Task<bool> ActivateLaneMappingAsync( ActivateLaneMappingInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        // Unlike ActivateCourseAsync, the course id is passed unconverted, together with the
        // lane-mapping configuration id. The bool result comes straight from the system
        // controller.
        return _systemController.ActivateLaneMapping( request.CourseId, request.ConfigId );
    }

    public Task ChangeCurrentRaceDistanceAsync( ChangeCurrentRaceDistanceInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.Distance )}: {request.Distance}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.AdjustRaceDistance( request.Distance );
    }

    public Task ChangeCurrentRaceOptionsAsync( ChangeCurrentRaceOptionsInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.ChangeRaceOptions( request.RaceOptions );
    }

    public Task ClearAdcLaneAsync( ClearAdcLaneInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        // Positional deconstruction, so the variable order must match the order of
        // ClearAdcLaneInfo's Deconstruct.
        var (
                courseId,
                eventEnd,
                laneNumber
           ) = request;

        // This always clears the lane as a whole (no event type), which routes to ClearAdcLane
        // rather than to the per-device clear.
        return ClearAdcLaneDeviceAsync( new ClearAdcLaneDeviceInfo( courseId, eventEnd, TimingEventType.None, laneNumber ) );
    }

    /// <summary>
    /// ClearAdcLaneAsync and ClearAdcLaneTypeAsync both end up here, so the course check runs twice
    /// on those paths. TimingEventType.None selects the whole-lane clear, and any other type clears
    /// only that device.
    /// </summary>
    public async Task ClearAdcLaneDeviceAsync( ClearAdcLaneDeviceInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        if( request.EventType == TimingEventType.None )
            await AdcStreamController!.ClearAdcLane( request.CourseId, request.EventEnd, request.LaneNumber );
        else
            await AdcStreamController!.ClearAdcLaneDevice( request.CourseId, request.EventEnd, request.LaneNumber, request.EventType );
    }

    public Task ClearAdcLaneTypeAsync( ClearAdcLaneTypeInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        // A request whose Type is TimingEventType.None therefore clears the whole lane, exactly as
        // ClearAdcLaneAsync does.
        return ClearAdcLaneDeviceAsync( new ClearAdcLaneDeviceInfo( request.CourseId, request.EventEnd, request.Type, request.LaneNumber ) );
    }

    public Task ClearLanesAsync( ClearLanesInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ScoreboardControllerInterface!.ClearLanes( request.CourseId, true );
    }

    public Task<SwimEvent> CreateEventAsync( CreateEventInfo request )
    {
        _logger.LogTraceWithCallerName(
            $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId},  {nameof( request.EventNumber )}: {request.EventNumber}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.CreateEvent( request.EventNumber, request.Index );
    }

    public Task CurrentCoursePromoteLaneCalculatedBackupTimeAsync( CurrentPromoteLaneCalculatedBackupTimeInfo request )
    {
        _logger.LogTraceWithCallerName(
            $@"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.LaneNumber )}: {request.LaneNumber}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.PromoteCalculatedBackup( request.LaneNumber );
    }

    public Task CurrentCourseReplayLogAsync( CurrentCourseReplayLogInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.ReplayLog( request.LogFileName );
    }

    public Task CurrentCourseRequestResetAsync( CurrentCourseRequestResetInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        // Maps to ResetSaveAndCreateNewRace, the same step UpdateCurrentRaceStartTimeAsync runs
        // before it processes a new start.
        return ServerCourseController!.ResetSaveAndCreateNewRace();
    }

    public Task CurrentCourseRestoreLaneOriginalPadTimeAsync( CurrentCourseRestoreLaneOriginalPadTimeInfo request )
    {
        _logger.LogTraceWithCallerName(
            $@"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.LaneNumber )}: {request.LaneNumber}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.RestoreOriginalPadTime( request.LaneNumber );
    }

    public async Task CurrentEventHeatPostByLaneAsync( CurrentEventHeatPostByLaneInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        // Posts only once the current heat is finished; for an unfinished heat the call completes
        // without posting. CurrentHeat is dereferenced, so a current heat must exist.
        if( ServerCourseController!.CurrentHeat!.IsFinished )
            await ScoreboardControllerInterface!.PostByLane( request.CourseId, ServerCourseController.CurrentHeat, ServerCourseController.CurrentEvent );
    }

    public async Task CurrentEventHeatPostByPlaceAsync( CurrentEventHeatPostByPlaceInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        // While a race runs, it posts from the controller's live LanesForPosting together with the
        // current heat and event. Otherwise the last saved race is reloaded from storage.
        if( ServerCourseController!.IsRunning )
        {
            await ScoreboardControllerInterface!.PostByPlace( request.CourseId, ServerCourseController.LanesForPosting, ServerCourseController.CurrentHeat,
                                                              ServerCourseController.CurrentEvent );
        }
        else
        {
            // With no saved race id, the method returns without posting anything.
            if( ServerCourseController.LastSavedRaceId is not null )
            {
                var id = ServerCourseController.LastSavedRaceId.Value;

                // LastSavedRaceId is looked up as a SwimHeat id. Lanes and SwimEvent are loaded so
                // that PostByPlace gets the heat's lanes and its event in a single read.
                var heat =
                    await SwimmingRepository.GetSingleReadOnlyAsync< SwimHeat >( t => t.Id == id, @"Lanes", @"SwimEvent" );

                // A saved id whose heat record no longer exists raises RecordNotFoundException
                // naming SwimHeat and that id.
                if( heat is null )
                    throw new RecordNotFoundException( string.Format( ErrorNotFound, nameof( SwimHeat ), id ) );

                await ScoreboardControllerInterface!.PostByPlace( request.CourseId, heat, heat.SwimEvent );
            }
        }
    }

    public Task CurrentManualStartAsync( CurrentCourseManualStartInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        // The course id is passed on as well, so ManualStart receives the id that was just
        // checked.
        return ServerCourseController!.ManualStart( request.CourseId );
    }

    public Task DeactivateCourseAsync( DeactivateCourseInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return _systemController.DeactivateCourse( request.CourseId );
    }

    public Task<SpeedlghtTestResultsInfo> FlashSpeedlightSegmentAsync( byte segmentId )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( segmentId )}: {segmentId}" );

        // This method has no course check, and the segment id goes straight to the timing
        // controller.
        return TimingControllerInterface!.FlashSpeedlightSegmentAsync( segmentId );
    }

    public Task<int> GetCourseNumberAssignmentAsync()
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        // This method is not course-scoped, since it asks for a course number before any course is
        // assigned.
        return _systemController.GetNextAvailableCourseNumber();
    }

    public Task<EventHeatInfo> GetCurrentEventHeatAsync( GetCurrentEventHeatInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.GetEventHeatInfo();
    }

    public Task<Lane> GetCurrentLaneDataAsync( GetCurrentLaneDataInfo request )
    {
        _logger.LogTraceWithCallerName(
            $@"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.LaneNumber )}: {request.LaneNumber}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.GetCurrentLaneData( request.LaneNumber );
    }

    public Task<int> GetCurrentSerialCourseConfigAsync( GetCurrentCourseSerialCourseConfigInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.GetSerialConfigId();
    }

    public Task<IEnumerable<StartReaction>> GetCurrentStartReactionsAsync( GetCurrentStartReactionsInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );

        if( !IsCourseIdRegistered( request ) )
            return Task.FromException< IEnumerable< StartReaction > >( NewCourseNotRegisteredException( request ) );

        // Select is deferred, so the controller's reactions are read only when the caller
        // enumerates the result, not at this line. It also hides the original collection type from
        // the caller.
        var copy = ServerCourseController!.GetStartReactions().Select( x => x );

        return Task.FromResult( copy );
    }

    public Task<SwimEvent> GetCurrentSwimEventAsync( GetCurrentSwimEventInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );

        // Here a wrong course id produces a faulted task rather than a synchronous throw, so the
        // ArgumentException surfaces when the caller awaits.
        if( !IsCourseIdRegistered( request ) )
            return Task.FromException< SwimEvent >( NewCourseNotRegisteredException( request ) );

        // CurrentEvent is returned as the controller holds it, with no null check, so the result
        // can be null.
        return Task.FromResult( ServerCourseController!.CurrentEvent );
    }

    public Task<SwimHeat> GetCurrentSwimHeatAsync( GetCurrentSwimHeatInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );

        if( !IsCourseIdRegistered( request ) )
            return Task.FromException< SwimHeat >( NewCourseNotRegisteredException( request ) );

        // With no current heat, the task completes with a null heat instead of failing.
        if( ServerCourseController!.CurrentHeat is null )
            return Task.FromResult< SwimHeat >( null );

        // includes ends up holding whichever of "Lanes" and "Lanes.SplitTimes" the request did not
        // list. For example, a request listing only "Lanes" gives ["Lanes.SplitTimes"], and one
        // listing both gives an empty array.
        List< string > includes = new List< string >( );

        if( !request.Includes.Contains( @"Lanes" ) )
            includes.Add( @"Lanes" );

        if( !request.Includes.Contains( @"Lanes.SplitTimes" ) )
            includes.Add( @"Lanes.SplitTimes" );

        // Recovery data is inserted into the value ShallowCopyEntity returns, and that value, not
        // CurrentHeat itself, is returned.
        var shallow = ExtensionMethods.ShallowCopyEntity( ServerCourseController.CurrentHeat, includes.ToArray( ) );

        ServerCourseController.InsertRecoveryDataIntoHeat( shallow );

        return Task.FromResult( shallow );
    }

    public Task<IEnumerable<ServerLaneStatus>> GetCurrentSwimHeatStatusAsync( GetCurrentSwimHeatStatusInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.GetServerLaneStatus();
    }

    public Task<SwimmingSettings> GetFactoryDefaultsAsync()
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        return Task.FromResult( SwimmingConstants.GetDefaultSettings() );
    }

    public Task<List<HardwareVersionInfo>> GetHardwareVersionsAsync()
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        // Always completes with a new empty list; no hardware is queried.
        return Task.FromResult( new List<HardwareVersionInfo>() );
    }

    public Task<IEnumerable<LaneInputDetectionStatus>> GetLaneDetectionStatusAsync( int courseId )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        // No course check here: the courseId argument goes directly to the ADC stream controller.
        return AdcStreamController.GetLaneDetectionStatus( courseId );
    }

    public IAsyncEnumerable< DataPacket >? GetRawLogForEventHeatAsync( GetRawLogForEventHeatInfo request, CancellationToken ct )
    {
        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        // Logs are looked up per meet and session; for example, meet 5 and session 12 give
        // LogDirectory/Meet_5/Session_12. CurrentSession must be set.
        var dir = Path.Combine( LoggingHelpers.LogDirectory, $@"Meet_{ServerCourseController!.CurrentSession!.SwimMeetId}",
                                $@"Session_{ServerCourseController.CurrentSession!.Id}" );

        // A missing directory gives a null stream, not an empty one, so callers must handle null.
        if( !Directory.Exists( dir ) )
            return null;

        // The file search below uses this traced pattern, matching on course and race number.
        _logger.LogTraceWithCallerName( @$"{{0}}: {dir} *Course_{ServerCourseController.CourseId}*Race_{request.RaceNumber}.zip" );

        // For example, course 2 and race 15 give the pattern "*Course_2*Race_15.zip". If several
        // files match, the first path returned is streamed.
        var file = Directory.GetFiles( dir, $@"*Course_{ServerCourseController.CourseId}*Race_{request.RaceNumber}.zip" );

        if( file.Any() )
            return AsyncEnumerableHelpers.StreamFileAsAsyncEnumerable( file[ 0 ], LogChunkSize, ct );

        // When no zip exists yet, the method falls back to the plain .log for the same course and
        // race.
        file = Directory.GetFiles( dir, $@"*Course_{ServerCourseController.CourseId}*Race_{request.RaceNumber}.log" );

        if( !file.Any() )
            return null;

        // The log is zipped first, and then the same path with .zip in place of .log is streamed.
        // This relies on ZipSingleLog writing the zip beside the log, and a later call then finds
        // the zip directly.
        SwimmingServerLogger.ZipSingleLog( file[ 0 ] );
        return AsyncEnumerableHelpers.StreamFileAsAsyncEnumerable( Path.ChangeExtension( file[ 0 ], @".zip" ), LogChunkSize, ct );
    }

    public Task<GetTimerVoltagesAsyncResponseInfo> GetTimerVoltagesAsync()
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        // Reading the property logs a warning when it is null, and the result is then a null
        // response rather than a fault.
        if( TimingControllerInterface is null )
            return Task.FromResult< GetTimerVoltagesAsyncResponseInfo >( null );

        // GetTimerVoltages returns a pair that is unpacked into the two fields of the response.
        var (
            firstVoltage,
            secondVoltage
           ) = TimingControllerInterface.GetTimerVoltages();

        return Task.FromResult( new GetTimerVoltagesAsyncResponseInfo( firstVoltage, secondVoltage ) );
    }

    public Task<SwimmingSettings> GetUserDefaultsAsync()
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        // User defaults come from the stored settings in the repository, whereas
        // GetFactoryDefaultsAsync returns the built-in constants.
        return ServerConstants.GetSwimmingSettingsAsync( SwimmingRepository );
    }

    public async Task PostByLaneForHeatAsync( PostByLaneForHeatInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        // Loads the named heat directly with no course registration check; request.CourseId is
        // only passed on to PostByLane.
        var heat =
            await SwimmingRepository.GetSingleReadOnlyAsync< SwimHeat >( t => t.Id == request.HeatId, @"Lanes", @"SwimEvent" );

        if( heat is null )
            throw new RecordNotFoundException( string.Format( ErrorNotFound, nameof( SwimHeat ), request.HeatId ) );

        await ScoreboardControllerInterface!.PostByLane( request.CourseId, heat, heat.SwimEvent );
    }

    public async Task PostByPlaceForHeatAsync( PostByPlaceForHeatInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        // A positive HeatId posts that stored heat without a course check. Zero or a negative id
        // falls back to the same current-course logic as CurrentEventHeatPostByPlaceAsync.
        if( request.HeatId > 0 )
        {
            var heat =
                await SwimmingRepository.GetSingleReadOnlyAsync< SwimHeat >( t => t.Id == request.HeatId, @"Lanes", @"SwimEvent" );

            if( heat is null )
                throw new RecordNotFoundException( string.Format( ErrorNotFound, nameof( SwimHeat ), request.HeatId ) );

            await ScoreboardControllerInterface!.PostByPlace( request.CourseId, heat, heat.SwimEvent );
        }
        else
        {
            if( !IsCourseIdRegistered( request ) )
                throw NewCourseNotRegisteredException( request );

            if( ServerCourseController!.IsRunning )
            {
                await ScoreboardControllerInterface!.PostByPlace( request.CourseId, ServerCourseController.LanesForPosting, ServerCourseController.CurrentHeat,
                                                                  ServerCourseController.CurrentEvent );
            }
            else
            {
                if( ServerCourseController.LastSavedRaceId is not null )
                {
                    var id = ServerCourseController.LastSavedRaceId.Value;

                    var heat =
                        await SwimmingRepository.GetSingleReadOnlyAsync< SwimHeat >( t => t.Id == id, @"Lanes", @"SwimEvent" );

                    if( heat is null )
                        throw new RecordNotFoundException( string.Format( ErrorNotFound, nameof( SwimHeat ), id ) );

                    await ScoreboardControllerInterface!.PostByPlace( request.CourseId, heat, heat.SwimEvent );
                }
            }
        }
    }

    public Task RefreshStartNodePlugStatesAsync( int courseId )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        return TimingControllerInterface!.RefreshStartNodePlugStates( courseId );
    }

    public Task< bool > RegisterControlForCourseAsync( RegisterControlForCourseInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}" );
        // Always completes with true once the request is logged; nothing is checked or stored.
        return Task.FromResult( true );
    }

    public Task RemoveRjpTimeAsync( RemoveRjpTimeInfo request )
    {
        _logger.LogTraceWithCallerName(
            $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.LaneNumber )}: {request.LaneNumber}, {nameof( request.SplitIndex )}: {request.SplitIndex}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.RemoveRjpTime( request.LaneNumber, request.SplitIndex );
    }

    public Task ReplayFullLogAsync( ReplayLogInfo request )
    {
        _logger.LogTraceWithCallerName( $"{{0}} {nameof( request.CourseId )}: {request.CourseId}" );

        // A mismatch is returned as a faulted task, matching ReplayLogAsync.
        if( !IsCourseIdRegistered( request ) )
            return Task.FromException( NewCourseNotRegisteredException( request ) );

        // The replay runs on the thread pool and is not awaited. The returned task therefore
        // completes at once, and the caller sees neither the end of the replay nor any exception
        // it throws.
        _ = Task.Run( ( ) => ServerCourseController!.ReplayFullLogAsync( request.LogFileName, request.RealTime ) );

        return Task.CompletedTask;
    }

    public Task ReplayLogAsync( ReplayLogInfo request )
    {
        _logger.LogTraceWithCallerName( $"{{0}} {nameof( request.CourseId )}: {request.CourseId}" );

        // Unlike ReplayFullLogAsync, the replay task itself is returned, so the caller's await
        // lasts until the replay finishes.
        return IsCourseIdRegistered( request )
                   ? ServerCourseController!.ReplayLog( request.LogFileName )
                   : Task.FromException( NewCourseNotRegisteredException( request ) );
    }

    public Task RequestCompleteResultsAsync( CompleteResultsUpdatedEventInfo request )
    {
        // Forwards the event number and round to the UDP listener and completes immediately.
        _udpListener.RequestCompleteResults( request.Results.EventNumber, request.Results.EventRound );
        return Task.CompletedTask;
    }

    public Task RequestNodeTempVoltageMoistureAsync()
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        return TimingControllerInterface!.RequestNodeTempVoltageMoisture();
    }

    public Task RequestTeamScoresAsync( TeamScoresUpdatedEventInfo request )
    {
        // Forwards the scoring range and gender to the UDP listener and completes immediately,
        // with no course check.
        _udpListener.RequestAllTeamScores( request.Scores.ScoreThru, request.Scores.Gender );
        return Task.CompletedTask;
    }

    public Task RequestTimerVoltagesAsync()
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        return TimingControllerInterface!.RequestTimerVoltages();
    }

    public Task SetCurrentEventHeatAsync( SetCurrentEventHeatInfo request )
    {
        _logger.LogTraceWithCallerName(
            $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId},  {nameof( request.EventId )}: {request.EventId}, {nameof( request.HeatNumber )}: {request.HeatNumber}, " );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        // Only heat number zero is rejected here; any other value goes on to ChangeEventHeatById
        // with the event id.
        if( request.HeatNumber == 0 )
            throw new ArgumentException( string.Format( ErrorInvalidHeat, request.HeatNumber ) );

        return ServerCourseController!.ChangeEventHeatById( request.EventId, request.HeatNumber );
    }

    public Task SetCurrentSessionAsync( SetCurrentSessionInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.SessionId )}: {request.SessionId}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.CurrentSessionChanged( request.SessionId );
    }

    public Task SetLaneBackupButtonTimeAsync( SetLaneBackupButtonTimeInfo request )
    {
        _logger.LogTraceWithCallerName(
            $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.LaneNumber )}: {request.LaneNumber}, {nameof( request.Time )}: {request.Time}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.SetBackupButton( request.LaneNumber, request.TimingEventType, request.Time );
    }

    public Task SetLaneDiscardBackupAsync( SetLaneDiscardBackupEventInfo request )
    {
        // The request is unpacked positionally, so the names must follow the order of its
        // Deconstruct. Logging happens before the course check.
        var (
            courseId,
            laneNumber,
            discardA,
            discardB,
            discardC
           ) = request;

        _logger.LogTraceWithCallerName(
            $"{DefaultLogFormat} {nameof( courseId )}: {courseId}, {nameof( laneNumber )}: {laneNumber}, {nameof( discardA )}: {discardA}, {nameof( discardB )}: {discardB}, {nameof( discardC )}: {discardC}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        // Convert.ToSByte throws OverflowException for a lane number outside -128 to 127, before
        // the controller is reached.
        return ServerCourseController!.SetDiscardBackup( Convert.ToSByte( laneNumber ), discardA, discardB, discardC );
    }

    public async Task SetLaneFinishArmAsync( SetLaneFinishArmInfo request )
    {
        _logger.LogTraceWithCallerName(
            $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.LaneNumber )}: {request.LaneNumber}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        await ServerCourseController!.LaneFinishArm( request.LaneNumber );
    }

    public Task SetLaneFinishTimeAsync( SetLaneFinishTimeInfo request )
    {
        _logger.LogTraceWithCallerName(
            $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.LaneNumber )}: {request.LaneNumber}, {nameof( request.Time )}: {request.Time}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.SetFinishTime( request.LaneNumber, request.Time );
    }

    public Task<int> SetLaneMinusTouchAsync( SetLaneMinusTouchInfo request )
    {
        _logger.LogTraceWithCallerName(
            $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.LaneNumber )}: {request.LaneNumber}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.LaneMinusTouch( request.LaneNumber );
    }

    public Task SetLaneOnOffAsync( SetLaneOnOffInfo request )
    {
        _logger.LogTraceWithCallerName(
            $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.LaneNumber )}: {request.LaneNumber}, {nameof( request.IsOn )}: {request.IsOn}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.SetLaneOnOff( request.LaneNumber, request.IsOn );
    }

    public async Task SetLanePlaceAdjustmentFlagAsync( LanePlaceAdjustmentEventInfo request )
    {
        _logger.LogTraceWithCallerName(
            $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.LaneNumber )}: {request.LaneNumber}, {nameof( request.PlaceAdjustment )}: {request.PlaceAdjustment}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        // IsSet turns the chosen flag on or off. Only Disqualified, Exhibition and NoShow reach
        // the course controller.
        switch( request.PlaceAdjustment )
        {
            case PlaceAdjustmentFlags.Disqualified:
                await ServerCourseController!.LaneDisqualify( request.LaneNumber, request.IsSet );
                break;

            case PlaceAdjustmentFlags.Exhibition:
                await ServerCourseController!.SetLaneExhibition( request.LaneNumber, request.IsSet );
                break;

            case PlaceAdjustmentFlags.NoShow:
                await ServerCourseController!.LaneNoShow( request.LaneNumber, request.IsSet );
                break;

            // These flags are accepted but do nothing on this path.
            case PlaceAdjustmentFlags.None:
            case PlaceAdjustmentFlags.Backup:
            case PlaceAdjustmentFlags.Scratch:
                break;

            // Any value outside the listed flags is rejected, for example a combined or
            // out-of-range flag value.
            default:
                throw new ArgumentOutOfRangeException( nameof( request.PlaceAdjustment ) );
        }
    }

    public Task SetLanePlusTouchAsync( SetLanePlusTouchInfo request )
    {
        _logger.LogTraceWithCallerName(
            $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.LaneNumber )}: {request.LaneNumber}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.LanePlusTouch( request.LaneNumber );
    }

    public Task SetLaneRaceDistance( LaneRaceDistanceChangedEventInfo request )
    {
        _logger.LogTraceWithCallerName(
            $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.LaneNumber )}: {request.LaneNumber}, {nameof( request.Distance )}: {request.Distance}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.SetLaneRaceDistance( request.LaneNumber, request.Distance );
    }

    public Task SetLaneSplitArmAsync( SetLaneSplitArmInfo request )
    {
        _logger.LogTraceWithCallerName(
            $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseId}, {nameof( request.LaneNumber )}: {request.LaneNumber}" );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.LaneSplitArm( request.LaneNumber );
    }

    public Task SetScoreboardDisplayModeAsync( ScoreboardDisplayModeInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.State )}: {request.State}" );

        // Scoreboard display and self-test calls skip the course check, and the course id goes to
        // the scoreboard controller as given.
        return ScoreboardControllerInterface!.SetScoreboardDisplayMode( request.CourseId, request.State );
    }

    public Task SetScoreboardSelfTestModeAsync( ScoreboardSelfTestModeInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        return ScoreboardControllerInterface!.SetSelfTestMode( request.CourseId, request.SelfTestOn );
    }

    public Task<bool> SetSerialCourseConfigAsync( SerialCourseConfigInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.CourseId )}: {request.CourseToUseId}" );

        // Registration is checked against the request's CourseId, while CourseToUseId is the value
        // SetSerialConfigId receives.
        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        return ServerCourseController!.SetSerialConfigId( request.CourseToUseId );
    }

    public Task SetTeamScoresAsync( TeamScoresInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        return ScoreboardControllerInterface!.SetTeamScores( request.CourseId, request.Score1, request.Score2, request.Score3, request.Score4 );
    }

    public Task SetWirelessScoreboardRssiModeAsync( WirelessScoreboardRssiModeInfo request )
    {
        _logger.LogTraceWithCallerName( $"{DefaultLogFormat} {nameof( request.TurnOn )}: {request.TurnOn}" );

        return ScoreboardControllerInterface!.SetWirelessRssiMode( request.TurnOn );
    }

    public Task ShowDefsOnScoreboardAsync( ShowDefsOnScoreboardInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        return ScoreboardControllerInterface!.ShowDefs( request.CourseId, request.Mappings.ToList() );
    }

    public Task SimulatorInjectEventAsync( SimulatorInjectEventInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        // Time is passed as its Ticks count in 100-nanosecond units; for example, one second is
        // 10,000,000.
        return TimingControllerInterface!.SimulatorInjectEvent( request.CourseId, request.Lane, request.EventEnd, request.EventType, request.IsClosed,
                                                                request.Time.Ticks );
    }

    public Task SimulatorInjectStartAsync( SimulatorInjectStartInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        return TimingControllerInterface!.SimulatorInjectStart( request.CourseId, request.EventEnd, request.IsClosed, request.Time.Ticks );
    }

    public Task< int > StartStepResponseAsync( StartStepResponseInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        // No course check here; the int result comes straight from StartSlowStep.
        return AdcStreamController!.StartSlowStep( request.CourseId, request.UseSlowTiming );
    }

    public Task UpdateCompleteResultsAsync( CompleteResultsUpdatedEventInfo request )
    {
        // The returned task completes once Publish returns, not when subscribers finish any work
        // they start asynchronously.
        _eventAggregator.GetEvent< CompleteResultsUpdatedEvent >()
                        .Publish( request );

        return Task.CompletedTask;
    }

    public async Task UpdateCurrentRaceStartTimeAsync( UpdateRaceStartTimeInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        // X8 prints the timestamp as eight hex digits; for example, 255 logs as "000000FF".
        _logger.LogInformation( $"UpdateDateStartTime {request.AbsoluteTimeStamp:X8}" );

        // The race is reset, saved and recreated first, so the start below lands on a fresh race.
        // That is why the start is then processed without another reset, and missed events are
        // handled only once the start is in place.
        await ServerCourseController!.ResetSaveAndCreateNewRace();
        // The start type follows the end: a start reported at the near end is a NearEnd start, and
        // any other end gives a FarEnd start.
        await ServerCourseController.ProcessStartWithoutReset( request.AbsoluteTimeStamp, request.RealStartTime, request.EventEnd, new byte[ 8 ],
                                                               request.EventEnd == TimingEventEnd.Near ? StartType.NearEnd : StartType.FarEnd );
        await ServerCourseController.ProcessMissedEventsAfterNewStart();
    }

    public async Task UpdateCurrentRaceStartTimeWrongEndAsync( UpdateRaceStartTimeInfo request )
    {
        _logger.LogTraceWithCallerName( DefaultLogFormat );

        if( !IsCourseIdRegistered( request ) )
            throw NewCourseNotRegisteredException( request );

        _logger.LogInformation( $"UpdateDateStartTime {request.AbsoluteTimeStamp:X8}" );

        // Unlike UpdateCurrentRaceStartTimeAsync, no reset happens here: the start is applied to
        // the current race through the wrong-end path, and the same near/far rule picks the start
        // type.
        await ServerCourseController!.ProcessStartFromWrongEnd( request.AbsoluteTimeStamp, request.RealStartTime, request.EventEnd, new byte[ 8 ],
                                                                request.EventEnd == TimingEventEnd.Near ? StartType.NearEnd : StartType.FarEnd );
        await ServerCourseController.ProcessMissedEventsAfterNewStart();
    }

    public Task UpdateTeamScoresAsync( TeamScoresUpdatedEventInfo request )
    {
        _eventAggregator.GetEvent< TeamScoresUpdatedEvent >()
                        .Publish( request );

        return Task.CompletedTask;
    }

    #endregion

    /// <summary>
    /// The literal "{0}" that begins trace messages; it is handed unformatted to
    /// LogTraceWithCallerName.
    /// </summary>
    private static readonly string              DefaultLogFormat = @"{0}";

    /// <summary>
    /// Reads ServerCourseController without a null check, so every course-checked method needs it
    /// assigned first. Only an exact match with the controller's CourseId passes.
    /// </summary>
    private bool IsCourseIdRegistered( ICourseControl request )
    {
        return request.CourseId == ServerCourseController!.CourseId.Value;
    }

    /// <summary>
    /// The exception is returned, not thrown, so a caller can either throw it or wrap it with
    /// Task.FromException.
    /// </summary>
    private static ArgumentException NewCourseNotRegisteredException( ICourseControl request )
    {
        return new ArgumentException( string.Format( ErrorCourseNotRegistered, request.CourseId ) );
    }
}
