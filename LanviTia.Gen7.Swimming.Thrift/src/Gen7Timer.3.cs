/*
 * Builds the server-side dispatch table for the Gen7Timer Thrift service, which links each method
 * name a client can call to the handler that serves it. The constructor first checks and stores
 * the service implementation and an optional logger, then fills processMap_ with one entry per
 * method. Each entry is a delegate bound to this processor instance, so every handler can reach
 * the shared _iAsync and _logger fields. Lookup is by exact, case-sensitive string, so a name that
 * is not a key here finds no entry. Nothing is added to the map after the constructor returns,
 * unless a derived class adds it.
 */
using System;
using System.Collections.Generic;

namespace LanviTia.Gen7.Swimming.Thrift {
  public partial class Gen7Timer {
    public partial class AsyncProcessor : global::Thrift.Processor.ITAsyncProcessor
    {
      /// <summary>
      /// Maps each Thrift method name to the delegate that handles it. The dictionary uses the
      /// default string comparer, which is ordinal and case-sensitive, so 'PCGetworkout' and
      /// 'PCGetWorkout' would count as two different keys. The field initializer runs before the
      /// constructor body, so the dictionary already exists when registration starts. The field is
      /// protected and not readonly, so a derived processor can add, replace or remove entries
      /// after base construction.
      /// </summary>
      protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

      /// <summary>
      /// Takes the service implementation that handlers forward to and an optional typed logger.
      /// Only iAsync is checked. Passing null for logger is allowed, and null is the default, so
      /// the stored logger may be null.
      /// </summary>
      public AsyncProcessor(Gen7Timer.IAsync iAsync, Microsoft.Extensions.Logging.ILogger<Gen7Timer.AsyncProcessor> logger = null)
      {
        // The null check runs before any registration, so a missing implementation throws
        // ArgumentNullException and no half-filled processor is ever returned. The throw
        // expression keeps the check and the assignment in a single statement.
        _iAsync = iAsync ?? throw new ArgumentNullException(nameof(iAsync));
        _logger = logger;

        // Each assignment turns an instance method group into a ProcessFunction delegate that
        // captures this. The indexer setter overwrites an existing key instead of throwing. If the
        // same name were registered twice, the later line would win without any error, so when
        // adding a method, check that its key is not already present.
        processMap_["Connect"] = Connect_ProcessAsync;
        processMap_["Authenticate"] = Authenticate_ProcessAsync;
        processMap_["RequestReset"] = RequestReset_ProcessAsync;
        processMap_["SetFalseStart"] = SetFalseStart_ProcessAsync;
        processMap_["SetLaneOnOff"] = SetLaneOnOff_ProcessAsync;
        processMap_["SetLaneDq"] = SetLaneDq_ProcessAsync;
        processMap_["SetLaneNoShow"] = SetLaneNoShow_ProcessAsync;
        processMap_["SetLaneExhib"] = SetLaneExhib_ProcessAsync;
        processMap_["SetLaneFinishArm"] = SetLaneFinishArm_ProcessAsync;
        processMap_["SetLaneSplitArm"] = SetLaneSplitArm_ProcessAsync;
        processMap_["SetLanePlusTouch"] = SetLanePlusTouch_ProcessAsync;
        processMap_["SetLaneMinusTouch"] = SetLaneMinusTouch_ProcessAsync;
        // Keys match on the whole string, not on a prefix. For example, UpdateRaceStartTime and
        // UpdateRaceStartTimeWrongEnd are separate entries, and a request for one never reaches
        // the other's handler.
        processMap_["UpdateRaceStartTime"] = UpdateRaceStartTime_ProcessAsync;
        processMap_["UpdateRaceStartTimeWrongEnd"] = UpdateRaceStartTimeWrongEnd_ProcessAsync;
        processMap_["ManualStart"] = ManualStart_ProcessAsync;
        processMap_["SetFinishTime"] = SetFinishTime_ProcessAsync;
        processMap_["PromoteCalculatedBackupTime"] = PromoteCalculatedBackupTime_ProcessAsync;
        processMap_["RestoreOriginalPadTime"] = RestoreOriginalPadTime_ProcessAsync;
        processMap_["SetBackupATime"] = SetBackupATime_ProcessAsync;
        processMap_["SetBackupBTime"] = SetBackupBTime_ProcessAsync;
        processMap_["SetBackupCTime"] = SetBackupCTime_ProcessAsync;
        processMap_["SetDiscardBackup"] = SetDiscardBackup_ProcessAsync;
        // The key is the text a Thrift client writes as the method name in each call's message
        // header. The handler method name on the right only has to be paired with it here, so a
        // handler can be renamed freely, but changing a key changes which incoming name it
        // answers.
        processMap_["GetStartReactions"] = GetStartReactions_ProcessAsync;
        processMap_["RegisterControlForCourse"] = RegisterControlForCourse_ProcessAsync;
        processMap_["SetCurrentSession"] = SetCurrentSession_ProcessAsync;
        processMap_["SetCurrentNewEventHeat"] = SetCurrentNewEventHeat_ProcessAsync;
        processMap_["SetCurrentEventHeatById"] = SetCurrentEventHeatById_ProcessAsync;
        processMap_["ChangeCurrentRaceDistance"] = ChangeCurrentRaceDistance_ProcessAsync;
        // This key's exact text is what a caller must send. Changing any character of it,
        // including letter order, makes calls that use the current text stop matching, even though
        // the handler itself is unchanged.
        processMap_["ChangeCurrentRaceOptiosn"] = ChangeCurrentRaceOptiosn_ProcessAsync;
        processMap_["GetCurrentEventHeat"] = GetCurrentEventHeat_ProcessAsync;
        processMap_["UpdateEventsSequenceForSession"] = UpdateEventsSequenceForSession_ProcessAsync;
        processMap_["GetCurrentSwimEvent"] = GetCurrentSwimEvent_ProcessAsync;
        processMap_["GetCurrentSwimHeat"] = GetCurrentSwimHeat_ProcessAsync;
        processMap_["GetCurrentSwimHeatStatus"] = GetCurrentSwimHeatStatus_ProcessAsync;
        processMap_["GetCurrentLaneData"] = GetCurrentLaneData_ProcessAsync;
        processMap_["GetLastCompletedSwimHeat"] = GetLastCompletedSwimHeat_ProcessAsync;
        processMap_["SaveSessionSettings"] = SaveSessionSettings_ProcessAsync;
        processMap_["UpdateSerialConfigFile"] = UpdateSerialConfigFile_ProcessAsync;
        processMap_["GetCurrentSerialConfigFile"] = GetCurrentSerialConfigFile_ProcessAsync;
        // Dictionary insertion order has no effect on lookup. The grouping of related names in
        // this list only helps reading, and a new entry can go anywhere in the constructor.
        processMap_["GetBackplaneType"] = GetBackplaneType_ProcessAsync;
        processMap_["GetHardwareVersions"] = GetHardwareVersions_ProcessAsync;
        processMap_["GetPlatformType"] = GetPlatformType_ProcessAsync;
        processMap_["GetServerAssemblies"] = GetServerAssemblies_ProcessAsync;
        processMap_["GetServerVersion"] = GetServerVersion_ProcessAsync;
        processMap_["GetServerSemanticVersion"] = GetServerSemanticVersion_ProcessAsync;
        processMap_["GetVersionMismatches"] = GetVersionMismatches_ProcessAsync;
        processMap_["SetMeasureMode"] = SetMeasureMode_ProcessAsync;
        processMap_["StartAdcStreams"] = StartAdcStreams_ProcessAsync;
        processMap_["StopAdcStreams"] = StopAdcStreams_ProcessAsync;
        processMap_["ClearAdcLaneDevice"] = ClearAdcLaneDevice_ProcessAsync;
        processMap_["StartSlowStep"] = StartSlowStep_ProcessAsync;
        processMap_["GetLaneDetectionStatus"] = GetLaneDetectionStatus_ProcessAsync;
        // Upload and start operations for the same feature are registered as independent keys. The
        // table does not tie one to the other or enforce an order between them.
        processMap_["StartFirmwareUpdate"] = StartFirmwareUpdate_ProcessAsync;
        processMap_["UploadFirmwarePackage"] = UploadFirmwarePackage_ProcessAsync;
        processMap_["ScanTimerHardware"] = ScanTimerHardware_ProcessAsync;
        processMap_["GetConnectedDevices"] = GetConnectedDevices_ProcessAsync;
        processMap_["RefreshStartNodePlugStates"] = RefreshStartNodePlugStates_ProcessAsync;
        processMap_["UploadServerUpdatePackage"] = UploadServerUpdatePackage_ProcessAsync;
        processMap_["StartServerUpdate"] = StartServerUpdate_ProcessAsync;
        // Add, Update, Remove and Get operations for the same kind of record each get their own
        // key and handler. Adding a new operation needs both a handler method in the partial class
        // and a line here; without the line, the method is never reached through this processor.
        processMap_["GetTimeOfDay"] = GetTimeOfDay_ProcessAsync;
        processMap_["GetTeams"] = GetTeams_ProcessAsync;
        processMap_["GetAthletes"] = GetAthletes_ProcessAsync;
        processMap_["AddAthlete"] = AddAthlete_ProcessAsync;
        processMap_["UpdateAthlete"] = UpdateAthlete_ProcessAsync;
        processMap_["RemoveAthlete"] = RemoveAthlete_ProcessAsync;
        processMap_["GetAthlete"] = GetAthlete_ProcessAsync;
        processMap_["AddTeam"] = AddTeam_ProcessAsync;
        processMap_["UpdateTeam"] = UpdateTeam_ProcessAsync;
        processMap_["RemoveTeam"] = RemoveTeam_ProcessAsync;
        processMap_["GetTeam"] = GetTeam_ProcessAsync;
        // GetSessions and GetAllSessions are distinct keys with distinct handlers. Any difference
        // between them lies in the handlers, not in this table.
        processMap_["GetMeetsWithSessions"] = GetMeetsWithSessions_ProcessAsync;
        processMap_["AddSwimMeet"] = AddSwimMeet_ProcessAsync;
        processMap_["UpdateSwimMeet"] = UpdateSwimMeet_ProcessAsync;
        processMap_["GetSwimMeet"] = GetSwimMeet_ProcessAsync;
        processMap_["RemoveSwimMeet"] = RemoveSwimMeet_ProcessAsync;
        processMap_["AddSession"] = AddSession_ProcessAsync;
        processMap_["UpdateSession"] = UpdateSession_ProcessAsync;
        processMap_["GetSession"] = GetSession_ProcessAsync;
        processMap_["RemoveSession"] = RemoveSession_ProcessAsync;
        processMap_["GetSessions"] = GetSessions_ProcessAsync;
        processMap_["GetAllSessions"] = GetAllSessions_ProcessAsync;
        processMap_["AddRecordTime"] = AddRecordTime_ProcessAsync;
        processMap_["UpdateRecordTime"] = UpdateRecordTime_ProcessAsync;
        processMap_["RemoveRecordTime"] = RemoveRecordTime_ProcessAsync;
        // Settings reads and writes are separate entries. No key here is an alias for another, and
        // every name maps to exactly one delegate.
        processMap_["GetSettings"] = GetSettings_ProcessAsync;
        processMap_["SaveSettings"] = SaveSettings_ProcessAsync;
        processMap_["UpdateScoreboardMapping"] = UpdateScoreboardMapping_ProcessAsync;
        processMap_["SetCurrentSettingsAsDefaults"] = SetCurrentSettingsAsDefaults_ProcessAsync;
        processMap_["GetUserDefaults"] = GetUserDefaults_ProcessAsync;
        processMap_["GetFactoryDefaults"] = GetFactoryDefaults_ProcessAsync;
        processMap_["AddSwimEvent"] = AddSwimEvent_ProcessAsync;
        processMap_["UpdateSwimEvent"] = UpdateSwimEvent_ProcessAsync;
        processMap_["RemoveSwimEvent"] = RemoveSwimEvent_ProcessAsync;
        processMap_["GetSwimEvent"] = GetSwimEvent_ProcessAsync;
        processMap_["GetSwimHeat"] = GetSwimHeat_ProcessAsync;
        processMap_["GetHeatId"] = GetHeatId_ProcessAsync;
        processMap_["GetHeatIdByRaceNumber"] = GetHeatIdByRaceNumber_ProcessAsync;
        processMap_["GetHeatsForEvent"] = GetHeatsForEvent_ProcessAsync;
        processMap_["GetEventsSequenceForSession"] = GetEventsSequenceForSession_ProcessAsync;
        processMap_["UpdateRecordTags"] = UpdateRecordTags_ProcessAsync;
        processMap_["GetRecordsForEvent"] = GetRecordsForEvent_ProcessAsync;
        processMap_["SetBackstrokeStartReaction"] = SetBackstrokeStartReaction_ProcessAsync;
        // The SavedRace keys are separate from the similarly named live-race keys registered
        // above, for example SavedRaceDq and SetLaneDq. Each name dispatches to its own handler.
        processMap_["SavedRaceDq"] = SavedRaceDq_ProcessAsync;
        processMap_["SavedRaceNoShow"] = SavedRaceNoShow_ProcessAsync;
        processMap_["SavedRaceExhibition"] = SavedRaceExhibition_ProcessAsync;
        processMap_["SavedRaceSetTime"] = SavedRaceSetTime_ProcessAsync;
        processMap_["SavedRaceSetSplitTime"] = SavedRaceSetSplitTime_ProcessAsync;
        processMap_["SavedRacePromoteBackup"] = SavedRacePromoteBackup_ProcessAsync;
        processMap_["SavedRaceRestoreOriginalPad"] = SavedRaceRestoreOriginalPad_ProcessAsync;
        processMap_["SavedRaceSetBackupDiscards"] = SavedRaceSetBackupDiscards_ProcessAsync;
        processMap_["ReplayLog"] = ReplayLog_ProcessAsync;
        processMap_["SetPoolDefaults"] = SetPoolDefaults_ProcessAsync;
        // Several keys contain the word Course. Because they are matched as whole strings,
        // GetSerialCourseConfig and GetAllSerialCourseConfigs never collide.
        processMap_["GetAllSerialCourseConfigs"] = GetAllSerialCourseConfigs_ProcessAsync;
        processMap_["GetAllSerialSegments"] = GetAllSerialSegments_ProcessAsync;
        processMap_["SetSerialCourseConfig"] = SetSerialCourseConfig_ProcessAsync;
        processMap_["GetSerialCourseConfig"] = GetSerialCourseConfig_ProcessAsync;
        processMap_["GetSystemCourseStatus"] = GetSystemCourseStatus_ProcessAsync;
        processMap_["GetCourseNumberAssingment"] = GetCourseNumberAssingment_ProcessAsync;
        processMap_["ActivateCourse"] = ActivateCourse_ProcessAsync;
        processMap_["ActivateLaneMapping"] = ActivateLaneMapping_ProcessAsync;
        processMap_["DeactivateCourse"] = DeactivateCourse_ProcessAsync;
        processMap_["ClearLanes"] = ClearLanes_ProcessAsync;
        processMap_["PostByPlace"] = PostByPlace_ProcessAsync;
        processMap_["PostByLane"] = PostByLane_ProcessAsync;
        processMap_["SetTeamScores"] = SetTeamScores_ProcessAsync;
        processMap_["ShowDefsOnScoreboard"] = ShowDefsOnScoreboard_ProcessAsync;
        processMap_["TestBeeper"] = TestBeeper_ProcessAsync;
        processMap_["SetScoreboardSelfTestMode"] = SetScoreboardSelfTestMode_ProcessAsync;
        processMap_["SetWirelessScoreboardRssiMode"] = SetWirelessScoreboardRssiMode_ProcessAsync;
        processMap_["SetScoreboardDisplayMode"] = SetScoreboardDisplayMode_ProcessAsync;
        processMap_["SetEventHeatHomeGuestSwapState"] = SetEventHeatHomeGuestSwapState_ProcessAsync;
        // Simulator entries sit in the same map as every other method, so any connected client
        // that sends these names reaches their handlers. The table itself applies no filtering.
        processMap_["SimulatorInjectEvent"] = SimulatorInjectEvent_ProcessAsync;
        processMap_["SimulatorInjectStart"] = SimulatorInjectStart_ProcessAsync;
        processMap_["SyncTimeOfDayToServer"] = SyncTimeOfDayToServer_ProcessAsync;
        processMap_["UnlockIh232"] = UnlockIh232_ProcessAsync;
        // The Request, IsReady and Get entries for logs are three independent keys. Any ordering a
        // client must follow between them is not expressed in this dictionary.
        processMap_["GetLatestLog"] = GetLatestLog_ProcessAsync;
        processMap_["GetLatestDebugLog"] = GetLatestDebugLog_ProcessAsync;
        processMap_["GetCurrentSessionRawLogs"] = GetCurrentSessionRawLogs_ProcessAsync;
        processMap_["RequestLatestLog"] = RequestLatestLog_ProcessAsync;
        processMap_["IsLatestLogReady"] = IsLatestLogReady_ProcessAsync;
        processMap_["GetLatestLogChunkCount"] = GetLatestLogChunkCount_ProcessAsync;
        processMap_["GetStartList"] = GetStartList_ProcessAsync;
        processMap_["SendStartList"] = SendStartList_ProcessAsync;
        processMap_["EnableTimerLicensedFeatures"] = EnableTimerLicensedFeatures_ProcessAsync;
        // The Get...Updates entries are ordinary request handlers like the rest. Each call is a
        // separate lookup in this map.
        processMap_["GetAdcValueUpdates"] = GetAdcValueUpdates_ProcessAsync;
        processMap_["GetPowerState"] = GetPowerState_ProcessAsync;
        processMap_["GetLaneUpdates"] = GetLaneUpdates_ProcessAsync;
        processMap_["GetFirmwareUpdateStatus"] = GetFirmwareUpdateStatus_ProcessAsync;
        processMap_["GetSavedRaceUpdates"] = GetSavedRaceUpdates_ProcessAsync;
        processMap_["GetCurrentRaceUpdates"] = GetCurrentRaceUpdates_ProcessAsync;
        processMap_["GetNodeInfoUpdates"] = GetNodeInfoUpdates_ProcessAsync;
        // HeartBeat and ShutdownTimer are registered like every other name. The map gives no
        // method priority over another.
        processMap_["HeartBeat"] = HeartBeat_ProcessAsync;
        processMap_["ShutdownTimer"] = ShutdownTimer_ProcessAsync;
        // The Test-prefixed keys are registered in the same table as production calls. Removing a
        // line here is enough to make that name unmatched without touching its handler.
        processMap_["TestGpioLed"] = TestGpioLed_ProcessAsync;
        processMap_["TestGpioPower"] = TestGpioPower_ProcessAsync;
        processMap_["TestScanWirelessDevices"] = TestScanWirelessDevices_ProcessAsync;
        processMap_["TestRetrieveWirelessScanResults"] = TestRetrieveWirelessScanResults_ProcessAsync;
        processMap_["TestMiscHardware"] = TestMiscHardware_ProcessAsync;
        processMap_["TestExternalStorage"] = TestExternalStorage_ProcessAsync;
        processMap_["TestSetComLoopback"] = TestSetComLoopback_ProcessAsync;
        processMap_["GetProductionLogData"] = GetProductionLogData_ProcessAsync;
        processMap_["SetAdminPassword"] = SetAdminPassword_ProcessAsync;
        processMap_["SetTimerSerialNumber"] = SetTimerSerialNumber_ProcessAsync;
        processMap_["GetTimerSerialNumber"] = GetTimerSerialNumber_ProcessAsync;
        processMap_["StartXbeeTestSequence"] = StartXbeeTestSequence_ProcessAsync;
        processMap_["TestStartSataSpeedTest"] = TestStartSataSpeedTest_ProcessAsync;
        processMap_["GetSataSpeedTestResult"] = GetSataSpeedTestResult_ProcessAsync;
        processMap_["TestException"] = TestException_ProcessAsync;
        // The PC-prefixed keys mix capitalisation, for example PCReverseset and PCGetworkout.
        // Because lookup is ordinal and case-sensitive, this exact casing is what callers must
        // send.
        processMap_["PCSetMode"] = PCSetMode_ProcessAsync;
        processMap_["PCUpdateGroup"] = PCUpdateGroup_ProcessAsync;
        processMap_["PCAddGroup"] = PCAddGroup_ProcessAsync;
        processMap_["PCDeleteGroup"] = PCDeleteGroup_ProcessAsync;
        processMap_["PCGetGroup"] = PCGetGroup_ProcessAsync;
        processMap_["PCStartGroups"] = PCStartGroups_ProcessAsync;
        processMap_["PCStopGroups"] = PCStopGroups_ProcessAsync;
        processMap_["PCAdvanceSet"] = PCAdvanceSet_ProcessAsync;
        processMap_["PCReverseset"] = PCReverseset_ProcessAsync;
        processMap_["PCGetWorkouts"] = PCGetWorkouts_ProcessAsync;
        processMap_["PCGetCurrentWorkoutId"] = PCGetCurrentWorkoutId_ProcessAsync;
        processMap_["PCLoadWorkout"] = PCLoadWorkout_ProcessAsync;
        processMap_["PCCreateNewWorkout"] = PCCreateNewWorkout_ProcessAsync;
        processMap_["PCDeleteWorkout"] = PCDeleteWorkout_ProcessAsync;
        processMap_["PCUpdateWorkout"] = PCUpdateWorkout_ProcessAsync;
        processMap_["PCGetworkout"] = PCGetworkout_ProcessAsync;
        processMap_["PCPollGroupStatus"] = PCPollGroupStatus_ProcessAsync;
        // The Request and Get pairs for node readings, voltages and the diagnostics zip are each
        // separate keys. No entry here links a request to its result call.
        processMap_["RequestNodeTempVoltageMoisture"] = RequestNodeTempVoltageMoisture_ProcessAsync;
        processMap_["TestTimingBusIntegrity"] = TestTimingBusIntegrity_ProcessAsync;
        processMap_["GetTimingBusIntegrityResults"] = GetTimingBusIntegrityResults_ProcessAsync;
        processMap_["RequestTimerVoltages"] = RequestTimerVoltages_ProcessAsync;
        processMap_["GetTimerVoltages"] = GetTimerVoltages_ProcessAsync;
        processMap_["RequestStartupDiagnosticsZip"] = RequestStartupDiagnosticsZip_ProcessAsync;
        processMap_["IsStartupDiagnosticsZipReady"] = IsStartupDiagnosticsZipReady_ProcessAsync;
        processMap_["GetStartupDiagnosticsZip"] = GetStartupDiagnosticsZip_ProcessAsync;
        processMap_["GetRawLogForEventHeat"] = GetRawLogForEventHeat_ProcessAsync;
        processMap_["SetPoolSettingsForTesting"] = SetPoolSettingsForTesting_ProcessAsync;
        // This is the final registration. When the constructor returns, the map holds every name
        // listed above and nothing else, unless a derived class changes the protected field.
        processMap_["SetRaceSettingsForTesting"] = SetRaceSettingsForTesting_ProcessAsync;
      }
    }
  }
}
