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
        var folder = Directory.CreateTempSubdirectory("diving-migrator-").FullName;
        var legacyFile = Path.Combine(folder, "Diving.db");
        var newFile = Path.Combine(folder, "DivingEfCore2.db");

        using (var legacy = new OldDivingContext(new DbContextOptionsBuilder<OldDivingContext>().UseSqlite($"Data Source={legacyFile}").Options))
        {
            legacy.Database.EnsureCreated();
            legacy.DivingMeet.Add(new OldDivingMeet { Title = "Sample Meet", StartDateTicks = new DateTime(2019, 1, 5).Ticks });
            var meet = new OldDivingMeet { Title = "State Championship", Location = "Aquatic Center", StartDateTicks = new DateTime(2019, 2, 9).Ticks, Teams = new List<OldTeam>(), DivingEvents = new List<OldDivingEvent>() };
            var team = new OldTeam { Name = "North", Abbreviation = "NOR", Athletes = new List<OldAthlete>() };
            var athlete = new OldAthlete { GivenName = "Ann", FamilyName = "Lee", Gender = Gender.Girls };
            team.Athletes.Add(athlete);
            meet.Teams.Add(team);
            var referee = new OldJudge { GivenName = "Rita", FamilyName = "Ray" };
            var evt = new OldDivingEvent
            {
                EventNumber = 4, NumberOfRounds = 1, EventGender = Gender.Girls, Referee = referee, AsstReferee = new OldJudge(),
                JudgePattern = new OldJudgePattern { NumberOfJudges = 5, NumberOfScoresCastOut = 1 },
                Divers = new List<OldDiver>()
            };
            var dive = new OldDive { Order = 1, DiveNumber = "101B", DegreeOfDifficulty = 1.3m, Score = 27.3m, DiveStatus = DiveStatus.Complete, JudgesAwards = new List<OldJudgesAward>() };
            for (var j = 1; j <= 5; j++)
            {
                dive.JudgesAwards.Add(new OldJudgesAward { JudgeNumber = j, Award = 7m, OriginalAward = 7m });
            }
            evt.Divers.Add(new OldDiver { Athlete = athlete, Order = 1, TotalScore = 27.3m, Dives = new List<OldDive> { dive } });
            meet.DivingEvents.Add(evt);
            legacy.DivingMeet.Add(meet);
            legacy.SaveChanges();
        }

        using (var target = new DivingContext(new DbContextOptionsBuilder<DivingContext>().UseSqlite($"Data Source={newFile}").Options))
        {
            target.Database.Migrate();
        }

        var input = Console.In;
        Console.SetIn(new StringReader(Environment.NewLine));
        try
        {
            typeof(MigrationService).Assembly.EntryPoint!.Invoke(null, new object[] { new[] { legacyFile, newFile } });
        }
        finally
        {
            Console.SetIn(input);
        }

        using (var target = new DivingContext(new DbContextOptionsBuilder<DivingContext>().UseSqlite($"Data Source={newFile}").Options))
        {
            var meet = Assert.Single(target.DivingMeets.Include("EventsDb.DiversDb.DivesDb.AwardsDb").Include("Teams.AthletesDb").ToList());
            Assert.Equal("State Championship", meet.Title);
            Assert.Equal(new DateTime(2019, 2, 9), meet.StartDate);
            Assert.Equal("Ann", meet.Teams.Single().Athletes.Single().GivenName);
            var evt = Assert.Single(meet.Events);
            Assert.Equal(4, evt.EventNumber);
            var dive = evt.Divers.Single().Dives.Single();
            Assert.Equal(27.3m, dive.Score);
            Assert.Equal(5, dive.Awards.Count(a => a.Award == 7m));
        }
    }
}
