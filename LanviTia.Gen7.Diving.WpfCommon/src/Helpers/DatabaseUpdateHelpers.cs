/*
 * Copies edits confirmed in the event and judge dialogs back onto the stored diving event, then
 * updates the repository and writes a backup. EditEventCallback loads the event with its judge
 * pattern, panel judges and sub-events, copies the scalar fields, calls UpdateJudgePattern to size
 * the panels and cast-out count, and reconciles sub-events by Id. EditJudgesCallback loads the
 * event with its panel judges and referees and copies names and teams onto judges matched by
 * number. Each callback resolves its own repository from the Prism container and disposes it when
 * done, and does nothing to the data unless the dialog's Confirmed flag is set.
 */
using System.Collections.Generic;
using System.Linq;
using LanviTia.Gen7.Diving.Common.Interfaces;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.DataAccess;
using LanviTia.Gen7.Diving.DataAccess.Helpers;
using LanviTia.Gen7.Diving.WpfCommon.ViewModels;
using Prism.Ioc;

namespace LanviTia.Gen7.Diving.WpfCommon.Helpers;

public static class DatabaseUpdateHelpers
{
    /// <summary>
    /// The view model is disposed at the end whether or not the dialog was confirmed.
    /// </summary>
    public static void EditEventCallback(AddEditEventViewModel viewModel, IContainerProvider containerProvider, int selectedEventId)
    {
        if (viewModel.Confirmed)
        {
            using (var db = containerProvider.Resolve<IGenericRepository<DivingContext>>())
            {
                // The include paths load the judge pattern, panel judges and sub-events that
                // UpdateJudgePattern and the sub-event loop below read and change.
                var eventFromDb = db.GetSingle<DivingEvent>(de => de.Id == selectedEventId, "JudgePattern.JudgeTypes", "PanelJudges", "SubEvents");
                eventFromDb.EventNumber = viewModel.DivingEvent.EventNumber;
                eventFromDb.StartTime = viewModel.DivingEvent.StartTime;
                eventFromDb.EventType = viewModel.DivingEvent.EventType;
                eventFromDb.DivingBoard = viewModel.DivingEvent.DivingBoard;
                eventFromDb.IsSynchro = viewModel.DivingEvent.IsSynchro;
                eventFromDb.NumberOfRounds = viewModel.DivingEvent.NumberOfRounds;
                eventFromDb.EventGender = viewModel.DivingEvent.EventGender;
                eventFromDb.EventRound = viewModel.DivingEvent.EventRound;
                eventFromDb.Tag = viewModel.DivingEvent.Tag;
                eventFromDb.CutDescriptionString = viewModel.DivingEvent.CutDescriptionString;
                // With standard age groups the bounds are copied; with a custom group the string
                // is copied and the bounds cleared; otherwise only the bounds are cleared and any
                // stored custom string is left as it was.
                if (viewModel.UseAgeGroup)
                {
                    eventFromDb.UpperAge = viewModel.DivingEvent.UpperAge;
                    eventFromDb.LowerAge = viewModel.DivingEvent.LowerAge;
                }
                else if (viewModel.UseCustomAgeGroup)
                {
                    eventFromDb.CustomAgeGroupString = viewModel.DivingEvent.CustomAgeGroupString;
                    eventFromDb.UpperAge = null;
                    eventFromDb.LowerAge = null;
                }
                else
                {
                    eventFromDb.UpperAge = null;
                    eventFromDb.LowerAge = null;
                }

                // The judge count comes from the edited event, but cast-outs and judge types are
                // recomputed on the stored pattern rather than copied.
                UpdateJudgePattern(eventFromDb, viewModel.DivingEvent.JudgePattern.NumberOfJudges, viewModel.UseHighCastouts);
                eventFromDb.UseHighSchoolDDs = viewModel.DivingEvent.UseHighSchoolDDs;
                eventFromDb.EventType = viewModel.DivingEvent.EventType;
                // Stored sub-events with no edited match by Id are queued for removal, and matched
                // ones are updated in place. For example, stored Ids 3 and 4 against edited
                // sub-events 3 and one with Id 0: sub-event 3 is updated, 4 is removed and the new
                // one is added.
                var subEventsToRemove = new List<SubEvent>();
                for (var i = 0; i < eventFromDb.SubEvents.Count; i++)
                {
                    var originalSubEvent = eventFromDb.SubEvents[i];
                    // The Id > 0 test keeps unsaved sub-events, which have Id 0, from ever
                    // matching a stored one.
                    var result = viewModel.DivingEvent.SubEvents.FirstOrDefault(s => s.Id > 0 && s.Id == originalSubEvent.Id);
                    if (result == null)
                    {
                        subEventsToRemove.Add(originalSubEvent);
                    }
                    else
                    {
                        // Removing the match from the dialog's list leaves only new sub-events
                        // there, so the AddRange below adds nothing already stored.
                        viewModel.DivingEvent.SubEvents.Remove(result);
                        originalSubEvent.Order = result.Order;
                        originalSubEvent.DivingBoard = result.DivingBoard;
                        originalSubEvent.EventGender = result.EventGender;
                        originalSubEvent.NumberOfRounds = result.NumberOfRounds;
                        originalSubEvent.UpperAge = result.UpperAge;
                        originalSubEvent.LowerAge = result.LowerAge;
                        originalSubEvent.CustomAgeGroupString = result.CustomAgeGroupString;
                        originalSubEvent.IsSynchro = result.IsSynchro;
                        originalSubEvent.Tag = result.Tag;
                        originalSubEvent.EventRound = result.EventRound;
                        originalSubEvent.EventType = result.EventType;
                        db.Update(originalSubEvent);
                    }
                }

                eventFromDb.SubEvents.AddRange(viewModel.DivingEvent.SubEvents);
                // Removal waits until after the indexed loop so the list is not shortened while it
                // is being walked; the queued items are all originals, so the newly added ones are
                // untouched.
                foreach (var removeSub in subEventsToRemove)
                {
                    eventFromDb.SubEvents.Remove(removeSub);
                    db.Remove(removeSub);
                }

                db.Update(eventFromDb);
                db.Backup(DataAccessHelpers.BackupLocation);
            }
        }
        
        viewModel.Dispose();
    }

    /// <summary>
    /// Sets the cast-out count from the judge count: 5 judges cast out 1 with high cast-outs or 0
    /// without, 7 give 2 or 1, 9 give 3 or 2, and any other count gives 0. It then ensures judges
    /// numbered 1 to N exist on both panel A and panel B; it only adds, so going from 5 to 7 adds
    /// A6, A7, B6 and B7, while lowering the count keeps the extra judges.
    /// </summary>
    public static void UpdateJudgePattern(DivingEvent eventToUpdate, int numberOfJudges, bool useHighCastouts)
    {
        eventToUpdate.JudgePattern.NumberOfJudges = numberOfJudges;
        eventToUpdate.JudgePattern.NumberOfScoresCastOut = numberOfJudges switch
        {
            5 => useHighCastouts ? 1 : 0,
            7 => useHighCastouts ? 2 : 1,
            9 => useHighCastouts ? 3 : 2,
            _ => 0
        };
        eventToUpdate.JudgePattern.SetJudgeTypes(eventToUpdate.IsSynchro);
        eventToUpdate.SetDiveJudgeTypes();
        for (var i = 0; i < eventToUpdate.JudgePattern.NumberOfJudges; i++)
        {
            // All is true only when no judge has this number on panel A; an empty list counts as
            // no match.
            if (eventToUpdate.PanelJudges.All(j => j.Number != i + 1 || j.Panel != "A"))
            {
                eventToUpdate.PanelJudges.Add(new Judge { Number = i + 1, Panel = "A"});
            }
            if (eventToUpdate.PanelJudges.All(j => j.Number != i + 1 || j.Panel != "B"))
            {
                eventToUpdate.PanelJudges.Add(new Judge { Number = i + 1, Panel = "B"});
            }
        }
    }

    /// <summary>
    /// Copies referee and assistant referee details and the panel round strings. Referee and
    /// AsstReferee are dereferenced directly, so both must be loaded for the event.
    /// </summary>
    public static void EditJudgesCallback(EditJudgesViewModel obj, IContainerProvider containerProvider, int currentEventId)
    {
        if (obj.Confirmed)
        {
            using (var db = containerProvider.Resolve<IGenericRepository<DivingContext>>())
            {
                var eventFromDb = db.GetSingle<DivingEvent>(e => e.Id == currentEventId, "PanelJudges", "Referee", "AsstReferee", "JudgePattern");
                eventFromDb.Referee.Name = obj.Referee.Name;
                eventFromDb.Referee.Team = obj.Referee.Team;
                eventFromDb.AsstReferee.Name = obj.AsstReferee.Name;
                eventFromDb.AsstReferee.Team = obj.AsstReferee.Team;
                eventFromDb.PanelARoundsString = obj.PanelARoundsString;
                eventFromDb.PanelBRoundsString = obj.PanelBRoundsString;
                foreach (var sourceJudge in obj.PanelAJudges)
                {
                    // Only the first stored judge with the same number is updated, and dialog
                    // judges with no stored match are skipped.
                    var result = eventFromDb.PanelAJudges.FirstOrDefault(j => j.Number == sourceJudge.Number);
                    if (result != null)
                    {
                        result.Name = sourceJudge.Name;
                        result.Team = sourceJudge.Team;
                    }
                }
                foreach (var sourceJudge in obj.PanelBJudges)
                {
                    var result = eventFromDb.PanelBJudges.FirstOrDefault(j => j.Number == sourceJudge.Number);
                    if (result != null)
                    {
                        result.Name = sourceJudge.Name;
                        result.Team = sourceJudge.Team;
                    }
                }
                

                db.Update(eventFromDb);
                db.Backup(DataAccessHelpers.BackupLocation);
            }
        }
    }
}
