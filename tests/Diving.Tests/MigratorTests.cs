/*
 * Runs the migrator's entry point end to end on two SQLite files in a fresh temporary folder. A
 * legacy database is filled through OldDivingContext with one empty meet and two meets built by
 * LegacyMeet. A new database gets its schema from migrations. Main is invoked with both paths
 * while standard input holds one empty line. Afterwards the new database is read back to check
 * athletes, dates, names, scores, awards, divers' teams and judge roles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DatabaseMigrator;
using DatabaseMigrator.Diving;
using DatabaseMigrator.Diving.Models;
using LanviTia.CommonData.Enums;
using LanviTia.Gen7.Diving.Common.Enums;
using LanviTia.Gen7.Diving.DataAccess;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace Diving.Tests;

public class MigratorTests
{
    [Fact]
    public void MainMovesTheLegacyMeetsIntoTheNewDatabase()
    {
        // A new uniquely named folder per run keeps files from earlier runs out of both databases.
        var folder = Directory.CreateTempSubdirectory("diving-migrator-").FullName;
        var legacyFile = Path.Combine(folder, "Diving.db");
        var newFile = Path.Combine(folder, "DivingEfCore2.db");

        using (var legacy = new OldDivingContext(new DbContextOptionsBuilder<OldDivingContext>().UseSqlite($"Data Source={legacyFile}").Options))
        {
            legacy.Database.EnsureCreated();
            // This meet has no teams or events, so it adds no athletes to the count checked below.
            legacy.DivingMeet.Add(new OldDivingMeet { Title = "Sample Meet", StartDateTicks = new DateTime(2019, 1, 5).Ticks });
            legacy.DivingMeet.Add(LegacyMeet("State Championship", new DateTime(2019, 2, 9), 4, "Ann", "Bea", "Cy"));
            legacy.DivingMeet.Add(LegacyMeet("County Meet", new DateTime(2019, 3, 2), 1, "Di", "Ed"));
            legacy.SaveChanges();
        }

        using (var target = new DivingContext(new DbContextOptionsBuilder<DivingContext>().UseSqlite($"Data Source={newFile}").Options))
        {
            // Migrate creates the target's tables before the migrator writes into it.
            target.Database.Migrate();
        }

        var input = Console.In;
        Console.SetIn(new StringReader(Environment.NewLine));
        try
        {
            // Main is found as the assembly's entry point and called statically with the legacy
            // path first and the new path second.
            typeof(MigrationService).Assembly.EntryPoint!.Invoke(null, new object[] { new[] { legacyFile, newFile } });
        }
        finally
        {
            // Restored in finally, so later tests get the real console input even if Main throws.
            Console.SetIn(input);
        }

        using (var target = new DivingContext(new DbContextOptionsBuilder<DivingContext>().UseSqlite($"Data Source={newFile}").Options))
        {
            // Three athletes from the championship plus two from the county meet give 5.
            Assert.Equal(5, target.Athletes.Count());
            // The string paths name the navigations to load, so the whole tree of events, divers,
            // dives and awards, plus teams and athletes, is in memory for the checks.
            var meet = target.DivingMeets.Include("EventsDb.DiversDb.DivesDb.AwardsDb").Include("Teams.AthletesDb").Single(m => m.Title == "State Championship");
            Assert.Equal(new DateTime(2019, 2, 9), meet.StartDate);
            Assert.Equal("Ann", meet.Teams.Single().Athletes.First().GivenName);
            var evt = Assert.Single(meet.Events);
            Assert.Equal(4, evt.EventNumber);
            var dive = evt.Divers.First().Dives.Single();
            // 27.3 is the legacy dive's stored Score: three awards of 7 times the degree of
            // difficulty 1.3.
            Assert.Equal(27.3m, dive.Score);
            Assert.Equal(5, dive.Awards.Count(a => a.Award == 7m));
            // Each event as the run-event screen (024) loads it: every diver with its athlete's team, and the panel roles.
            foreach (var id in target.DivingEvents.Select(e => e.Id).ToList())
            {
                // Loaded the way the run-event screen loads an event, including the synchro
                // partner's team.
                var loaded = target.DivingEvents.Include("DiversDb.Athlete.Team").Include("DiversDb.SynchroAthlete.Team").Include("JudgePattern.JudgeTypes").Single(e => e.Id == id);
                // Every legacy athlete is on team North. A diver whose Athlete or Team failed to
                // load makes this line throw rather than match the count.
                Assert.Equal(target.Divers.Count(d => d.DivingEventId == id), loaded.Divers.Count(d => d.Athlete.Team.Name == "North"));
                // Follows LegacyMeet's rule that judges 1 to 3 are Execution and 4 to 5
                // Synchronization, ordered by judge number.
                Assert.Equal(new[] { JudgeType.Execution, JudgeType.Execution, JudgeType.Execution, JudgeType.Synchronization, JudgeType.Synchronization },
                    loaded.JudgePattern.JudgeTypes.OrderBy(t => t.Number).Select(t => t.JudgeType));
            }
        }
    }

    /// <summary>
    /// Builds one girls' team named North from the given names, and one event with a five-judge
    /// synchro panel. Each diver has a single complete 101B dive scored 27.3 from five awards of 7.
    /// The first diver is paired with the last athlete as synchro partner.
    /// </summary>
    private static OldDivingMeet LegacyMeet(string title, DateTime start, int eventNumber, params string[] names)
    {
        var team = new OldTeam { Name = "North", Abbreviation = "NOR", Athletes = names.Select(n => new OldAthlete { GivenName = n, FamilyName = "Lee", Gender = Gender.Girls }).ToList() };
        var evt = new OldDivingEvent
        {
            EventNumber = eventNumber, NumberOfRounds = 1, EventGender = Gender.Girls, Referee = new OldJudge { GivenName = "Rita", FamilyName = "Ray" }, AsstReferee = new OldJudge(),
            JudgePattern = new OldJudgePattern { NumberOfJudges = 5, NumberOfScoresCastOut = 1, IsSynchro = true,
                JudgeNumberAndTypes = Enumerable.Range(1, 5).Select(j => new OldJudgeNumberAndType { Number = j, JudgeType = j <= 3 ? JudgeType.Execution : JudgeType.Synchronization }).ToList() },
            Divers = team.Athletes.Select((a, i) => new OldDiver { Athlete = a, SynchroAthlete = i == 0 ? team.Athletes.Last() : null, Order = i + 1, TotalScore = 27.3m, Dives = new List<OldDive>
            {
                new() { Order = 1, DiveNumber = "101B", DegreeOfDifficulty = 1.3m, Score = 27.3m, DiveStatus = DiveStatus.Complete,
                    JudgesAwards = Enumerable.Range(1, 5).Select(j => new OldJudgesAward { JudgeNumber = j, Award = 7m, OriginalAward = 7m }).ToList() }
            } }).ToList()
        };
        return new OldDivingMeet { Title = title, Location = "Aquatic Center", StartDateTicks = start.Ticks, Teams = new List<OldTeam> { team }, DivingEvents = new List<OldDivingEvent> { evt } };
    }
}
