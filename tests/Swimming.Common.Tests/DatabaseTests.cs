/*
 * Checks that the three repositories create their SQLite databases under a temporary data
 * directory and read back what an earlier instance stored. Each test writes with one repository
 * instance, disposes it, and reads with a new one, so the data must come from the file. The class
 * fixture sets the directory once for all tests here and deletes it afterwards.
 */
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Enums;
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Settings;
using LanviTia.Gen7.Swimming.DataAccess;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace Swimming.Common.Tests;

/// <summary>
/// Points SwimmingConstants.BaseDirectory (write-once) at a new temp directory for this test run.
/// </summary>
public sealed class DataDirectoryFixture : IDisposable
{
    public DataDirectoryFixture()
    {
        // The "N" format gives 32 hex digits without hyphens, so each run gets a directory of its
        // own.
        SwimmingConstants.BaseDirectory = Path.Combine(Path.GetTempPath(), "swimming-common-tests-" + Guid.NewGuid().ToString("N"));
        // The database files live in ProgramDataDirectory, as the context path further down shows,
        // so it must exist before any repository initializes.
        Directory.CreateDirectory(SwimmingConstants.ProgramDataDirectory);
    }

    public void Dispose()
    {
        // Pooled connections would otherwise still have the database files open when the directory
        // is deleted.
        SqliteConnection.ClearAllPools();
        Directory.Delete(SwimmingConstants.BaseDirectory, recursive: true);
    }
}

/// <summary>
/// One fixture instance serves every test in this class, so all of them share the same data
/// directory.
/// </summary>
public class DatabaseTests : IClassFixture<DataDirectoryFixture>
{
    [Fact]
    public void SwimmingRepository_MigratesNewDatabase_AndHoldsOneSettingsRow()
    {
        using (var repository = new SwimmingRepository(NullLogger<SwimmingRepository>.Instance))
        {
            // On an empty database, initializing has to apply the migrations and create the
            // settings row read back below.
            repository.Initialize();

            var settings = ServerSettings(repository);
            Assert.NotNull(settings);
            // The new settings row gets one scoreboard mapping for each entry in
            // ScoreboardDefaults.DefaultMappings.
            Assert.Equal(ScoreboardDefaults.DefaultMappings.Count, settings.ScoreboardMappings.Count);

            // A session copies the settings; its mappings go to their own tables.
            var meet = repository.Add(new SwimMeet { Title = "Test meet" });
            repository.Add(new Session { SwimMeetId = meet.Id, SessionNumber = 1, Settings = settings.GetSessionSpecificCopy() });
        }

        // A second start finds the row and adds no other.
        using (var repository = new SwimmingRepository(NullLogger<SwimmingRepository>.Instance))
        {
            repository.Initialize();

            // The settings row count stays at 1 after a second initialization and after the
            // session was added with its copy.
            Assert.Equal(1, repository.GetAllReadOnly<SwimmingSettings>().Count());
            // Each include path loads one of the copy's mapping collections; without them the
            // counts below would be checked on unloaded collections.
            var session = repository.GetSingleReadOnly<Session>(s => s.SessionNumber == 1, "Settings.ScoreboardMappings",
                "Settings.PerCourseLaneMappings");
            // The session's copy is expected to carry four per-course lane mappings.
            Assert.Equal(4, session.Settings.PerCourseLaneMappings.Count);
            Assert.Equal(ScoreboardDefaults.DefaultMappings.Count, session.Settings.ScoreboardMappings.Count);
        }

        // Opens the context straight on the file to read the migration history.
        using var context = new SwimmingContext(Path.Combine(SwimmingConstants.ProgramDataDirectory, SwimmingConstants.SwimmingDbName));
        // This expected count has to change whenever a migration is added.
        Assert.Equal(20, context.Database.GetAppliedMigrations().Count());
    }

    [Fact]
    public void PaceClockRepository_CreatesTables_AndStoresAWorkout()
    {
        using (var repository = new PaceClockRepository(NullLogger<PaceClockRepository>.Instance))
        {
            repository.Initialize();
            // The workout, its group and the group's set form one graph and are saved by a single
            // Add call.
            var workout = new PaceClockWorkout { Description = "Morning", WorkoutDate = new DateTime(2024, 5, 1) };
            var group = new PaceClockWorkoutGroup { Description = "Lanes 1-4", LaneNumbersString = "1,2,3,4" };
            group.Sets.Add(new PaceClockSet { RepCount = 4, SetTime = TimeSpan.FromSeconds(90), TimeCountDirection = ScoreboardLengthsCountDirection.Down });
            workout.Groups.Add(group);
            repository.Add(workout);
        }

        using (var repository = new PaceClockRepository(NullLogger<PaceClockRepository>.Instance))
        {
            repository.Initialize();
            // The "Groups.Sets" include loads both levels, which the nested Assert.Single calls
            // need.
            var workout = repository.GetSingleReadOnly<PaceClockWorkout>(w => w.Description == "Morning", "Groups.Sets");
            var set = Assert.Single(Assert.Single(workout.Groups).Sets);
            Assert.Equal(TimeSpan.FromSeconds(90), set.SetTime);
            // ProgTime was never set, so it is stored and read back as null.
            Assert.Null(set.ProgTime);
        }
    }

    [Fact]
    public void MeetManagementRepository_CreatesTables_AndStoresAResult()
    {
        using (var repository = new MeetManagementRepository(NullLogger<MeetManagementContext>.Instance))
        {
            repository.Initialize();
            repository.Add(new MeetManagementApiResult
            {
                EventNumber = "12",
                Lines = new List<MeetManagementApiResultLine> { new() { Rank = "1", LastName = "Smith", Time = "1:01.23" } }
            });
            repository.Add(new MeetManagementApiTeamScore { TeamName = "Sharks", TeamScore = "120" });
        }

        using (var repository = new MeetManagementRepository(NullLogger<MeetManagementContext>.Instance))
        {
            repository.Initialize();
            // Without the "Lines" include, the result's line collection would not be loaded for
            // the check.
            var result = repository.GetSingleReadOnly<MeetManagementApiResult>(r => r.EventNumber == "12", "Lines");
            Assert.Equal("Smith", Assert.Single(result.Lines).LastName);
            Assert.True(repository.Any<MeetManagementApiTeamScore>());
        }
    }

    /// <summary>
    /// The server-wide settings are the row with Id 1, loaded with its scoreboard mappings.
    /// </summary>
    private static SwimmingSettings ServerSettings(SwimmingRepository repository) =>
        repository.GetSingle<SwimmingSettings>(s => s.Id == 1, "ScoreboardMappings");
}
