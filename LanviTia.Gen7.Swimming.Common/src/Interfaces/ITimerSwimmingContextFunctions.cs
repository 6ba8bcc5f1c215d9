/*
 * Declares the asynchronous reads and writes of the meet database, from meets down through
 * sessions, events, heats, teams and athletes. Each Add method takes the new entity together with
 * the id of its parent. Each Get method takes an id or a request record, plus optional include
 * names. Update methods take either a whole entity or a request record naming what changes. Every
 * member returns a Task, so callers await each call.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.OtherModels;
using LanviTia.Gen7.Swimming.Common.Settings;

namespace LanviTia.Gen7.Swimming.Common.Interfaces;

/// <summary>
/// Reading and writing the meet database: meets, sessions, events, heats, teams, athletes, record
/// times, start lists, settings and defaults, the staged event sequence upload and edits of saved
/// race lane times. Lookups by id throw RecordNotFoundException when the row is missing.
/// </summary>
public interface ITimerSwimmingContextFunctions
{
	/// <summary>
	/// The owning team is passed as teamId, apart from the athlete object, and an Athlete is
	/// returned.
	/// </summary>
	Task<Athlete> AddAthleteAsync(Athlete athlete, int teamId);
	/// <summary>
	/// Takes the same arguments as AddRecordTimeAsync below; the two differ only in name, one
	/// adding or updating and the other only adding, and both tie the time to its event through
	/// swimEventId.
	/// </summary>
	Task<RecordTime> AddOrUpdateRecordTimeAsync(RecordTime recordTime, int swimEventId);
	Task<RecordTime> AddRecordTimeAsync(RecordTime recordTime, int swimEventId);
	Task<Session> AddSessionAsync(Session session, int swimMeetId);
	Task<SwimEvent> AddSwimEventAsync(SwimEvent swimEvent, int sessionId);
	Task<SwimMeet> AddSwimMeetAsync(SwimMeet meet);
	Task<Team> AddTeamAsync(Team team, int swimMeetId);
	/// <summary>
	/// The GetAll methods take no filter, only include names; since includes is a params array,
	/// they may be called with no argument at all.
	/// </summary>
	Task<IEnumerable<Athlete>> GetAllAthletesAsync(params string[] includes);
	Task<IEnumerable<RecordTime>> GetAllRecordTimesAsync(params string[] includes);
	Task<IEnumerable<Session>> GetAllSessionsAsync(params string[] includes);
	Task<IEnumerable<SwimEvent>> GetAllSwimEventsAsync(params string[] includes);
	Task<IEnumerable<SwimHeat>> GetAllSwimHeatsAsync(params string[] includes);
	Task<IEnumerable<SwimMeet>> GetAllSwimMeetsAsync(params string[] includes);
	Task<Athlete> GetAthleteAsync(int athleteId, params string[] includes);
	Task<IEnumerable<Athlete>> GetAthletesForTeamAsync(int teamId, params string[] includes);
	/// <summary>
	/// Returns only the heat's id, not the heat; GetSwimHeatAsync can then load it by that id.
	/// </summary>
	Task<int> GetHeatIdAsync(GetHeatIdInfo request);
	Task<RecordTime> GetRecordTimeAsync(int recordTimeId, params string[] includes);
	Task<IEnumerable<RecordTime>> GetRecordTimesForEventAsync(int swimEventId, params string[] includes);
	Task<Session> GetSessionAsync(int sessionId, params string[] includes);
	Task<IEnumerable<Session>> GetSessionsForMeetAsync(int swimMeetId, params string[] includes);
	/// <summary>
	/// The start list is picked by a request record instead of a single id.
	/// </summary>
	Task<StartList> GetStartListAsync(GetStartListInfo request, params string[] includes);
	Task<SwimEvent> GetSwimEventAsync(int swimEventId, params string[] includes);
	Task<IEnumerable<SwimEvent>> GetSwimEventsForSessionAsync(int sessionId, params string[] includes);
	Task<SwimHeat> GetSwimHeatAsync(int swimHeatId, params string[] includes);
	Task<SwimHeat> GetSwimHeatByEventHeatNumberAsync(GetSwimHeatByEventHeatNumberInfo request);
	Task<SwimHeat> GetSwimHeatForSessionLastCompletedAsync(GetLastCompletedSwimHeatInfo request);
	/// <summary>
	/// Finds a heat by its race number within one session and returns only its id.
	/// </summary>
	Task<int> GetSwimHeatIdByRaceNumberAsync(int sessionId, int raceNumber);
	Task<IEnumerable<SwimHeat>> GetSwimHeatsForEventAsync(int eventId, params string[] includes);
	Task<SwimMeet> GetSwimMeetAsync(int swimMeetId, params string[] includes);
	Task<Team> GetTeamAsync(int teamId, params string[] includes);
	/// <summary>
	/// Returns a List, unlike the other collection lookups here, which return IEnumerable.
	/// </summary>
	Task<List<Team>> GetTeamsForMeetAsync(int meetId, params string[] includes);
	/// <summary>
	/// Each Remove method takes only the id and returns no value.
	/// </summary>
	Task RemoveAthleteAsync(int athleteId);
	Task RemoveRecordTimeAsync(int recordTimeId);
	Task RemoveSessionAsync(int sessionId);
	Task RemoveSwimEventAsync(int swimEventId);
	Task RemoveSwimMeetAsync(int swimMeetId);
	Task RemoveTeamAsync(int teamId);
	Task SetBackstrokeStartReactionAsync(SetBackstrokeStartReactionInfo request);
	Task SetEventHeatHomeGuestSwapStateAsync(SetEventHeatHomeGuestSwapStateInfo request);
	Task SetFalseStartAsync(SetFalseStartInfo request);
	Task SetSettingsAsDefaultsAsync(SwimmingSettings settings);
	/// <summary>
	/// Passing true archives the meet; passing false takes it out of the archive.
	/// </summary>
	Task SetSwimMeetArchiveAsync(int meetId, bool isArchived);
	Task<Athlete> UpdateAthleteAsync(Athlete athlete);
	/// <summary>
	/// Called once for each stage of the same session's upload, as set in the request's Stage;
	/// contextItems is optional and defaults to null.
	/// </summary>
	Task UpdateEventsSequenceForSessionAsync(UpdateEventsSequenceForSessionInfo request, IDictionary<object, object> contextItems = null);
	/// <summary>
	/// The UpdateRace methods each edit one kind of saved race lane data, such as backup discards,
	/// split and lane times, place flags, a promoted backup or the original pad time, each through
	/// its own Info record.
	/// </summary>
	Task UpdateRaceLaneBackupDiscardsAsync(UpdateRaceLaneBackupDiscardsInfo info);
	Task UpdateRaceLaneSplitTimeAsync(UpdateRaceLaneSplitTimeInfo info);
	Task UpdateRaceLaneTimeAsync(UpdateRaceLaneTimeInfo info);
	Task UpdateRacePlaceAdjustmentFlagAsync(UpdateRaceLanePlaceAdjustmentInfo info);
	Task UpdateRacePromoteBackupAsync(UpdateRacePromoteBackupInfo info);
	Task UpdateRaceRestoreOriginalPadAsync(UpdateRaceRestoreOriginalPadInfo info);
	Task UpdateRecordTagsAsync(UpdateRecordTagsInfo request);
	Task<RecordTime> UpdateRecordTimeAsync(RecordTime recordTime);
	/// <summary>
	/// Like the other Update methods that take a whole entity, this returns the entity type it was
	/// given.
	/// </summary>
	Task<ScoreboardMapping> UpdateScoreboardMappingAsync(ScoreboardMapping mapping);
	/// <summary>
	/// Session, event and meet updates take a request record rather than the entity and return the
	/// entity.
	/// </summary>
	Task<Session> UpdateSessionAsync(UpdateSessionInfo request);
	Task<SessionSpecificSettings> UpdateSessionSettingsAsync(UpdateSessionSettingsInfo request);
	Task UpdateStartListAsync(UpdateStartListInfo request);
	Task UpdateStartListsAsync(UpdateStartListsInfo request);
	Task<SwimEvent> UpdateSwimEventAsync(UpdateSwimEventInfo request);
	Task<SwimMeet> UpdateSwimMeetAsync(UpdateSwimMeetInfo request);
	Task<SwimmingSettings> UpdateSwimmingSettingsAsync(SwimmingSettings settings);
	Task<Team> UpdateTeamAsync(Team team);
}
