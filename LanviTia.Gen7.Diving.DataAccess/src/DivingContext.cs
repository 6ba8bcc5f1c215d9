/*
 * Defines the Entity Framework Core context for the diving program's SQLite database: it exposes a
 * set for each stored entity, picks the database file when no options were passed in, and builds
 * the model. When the model is built, public properties marked with EntityExclusionAttribute on
 * the listed entity types are left out of the schema. The relationships between meets, events,
 * teams, divers, dives, judges and settings are then wired by hand with their delete behaviors. A
 * single default settings row is seeded with key 1.
 */
using System.Diagnostics;
using System.Reflection;
using LanviTia.CommonData;
using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Models;
using LanviTia.Gen7.Diving.Common.Settings;
using EntityFramework.Exceptions.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Logging;
using NLog.Extensions.Logging;

namespace LanviTia.Gen7.Diving.DataAccess;

public class DivingContext : DbContext
{
    /// <summary>
    /// One static factory that sends Microsoft.Extensions.Logging output to NLog, shared by every
    /// instance of this context in the process.
    /// </summary>
    public static readonly LoggerFactory NLogLoggerFactory = new(new[] {new NLogLoggerProvider()});

    /// <summary>
    /// Options come from OnConfiguring, which falls back to the program's database path.
    /// </summary>
    public DivingContext()
    {
    }

    /// <summary>
    /// A context on the given options (the migrator opens its target file this way); the
    /// program's database path is then not used.
    /// </summary>
    public DivingContext(DbContextOptions<DivingContext> options) : base(options)
    {
    }

    /// <summary>
    /// EF Core assigns these DbSet properties when the context is constructed; null! only silences
    /// the nullable warning before that.
    /// </summary>
    public DbSet<Athlete> Athletes { get; set; } = null!;
    public DbSet<Diver> Divers { get; set; } = null!;
    public DbSet<Dive> Dives { get; set; } = null!;

    public DbSet<DivingEvent> DivingEvents { get; set; } = null!;
    public DbSet<DivingMeet> DivingMeets { get; set; } = null!;
    public DbSet<DivingSettings> DivingSettings { get; set; } = null!;
    public DbSet<JudgeNumberAndType> JudgeNumberAndTypes { get; set; } = null!;
    public DbSet<JudgePattern> JudgePatterns { get; set; } = null!;
    public DbSet<Judge> Judges { get; set; } = null!;
    public DbSet<JudgesAward> JudgesAwards { get; set; } = null!;
    public DbSet<ScoreboardMapping> ScoreboardMapping { get; set; } = null!;
    public DbSet<SubEvent> SubEvents { get; set; } = null!;
    public DbSet<Team> Teams { get; set; } = null!;

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        // Options passed through the constructor already carry a provider, so they are kept and no
        // second provider is added over them.
        if (optionsBuilder.IsConfigured)
        {
            return;
        }

        string _ = ApplicationConstants.ProgramDataDirectory;
        string databasePath = ApplicationConstants.DatabasePath;
        // With an empty or blank path no provider is set, and EF Core throws as soon as the
        // context is first used.
        if (!string.IsNullOrWhiteSpace(databasePath))
        {
            // Foreign Keys=False stops SQLite enforcing foreign keys and their ON DELETE actions
            // on this connection, so the delete behaviors below act only through EF Core on
            // tracked entities. SplitQuery loads each included collection with its own SQL query.
            // Sensitive data logging puts parameter values into logs and errors.
            // UseExceptionProcessor turns SQLite constraint failures into typed exceptions such as
            // UniqueConstraintException.
            optionsBuilder
                .UseSqlite($"Filename={databasePath};Foreign Keys=False",
                    o => o.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery))
                .EnableSensitiveDataLogging()
                .UseExceptionProcessor();
        }
    }

    protected override void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Only these types are scanned for EntityExclusionAttribute, so a new entity needs to be
        // added here for its marked properties to be ignored.
        Type[] entityTypes =
        [
            typeof(Athlete), typeof(Team), typeof(DivingSettings), typeof(ScoreboardMapping), typeof(Diver),
            typeof(Dive), typeof(DivingEvent), typeof(DivingMeet), typeof(JudgeNumberAndType),
            typeof(JudgePattern), typeof(Judge), typeof(JudgesAward), typeof(SubEvent)
        ];
        foreach (Type type in entityTypes)
        {
            // GetProperties returns public properties only, so a non-public property with the
            // attribute is still mapped.
            foreach (PropertyInfo prop in type.GetProperties())
            {
                foreach (object obj in prop.GetCustomAttributes(true))
                {
                    if (obj is EntityExclusionAttribute)
                    {
                        // Entity(type) also registers the type with the model if no set or
                        // relationship has done so already.
                        modelBuilder.Entity(type).Ignore(prop.Name);
                    }
                }
            }
        }

        #region One-to-Many relationships

        // Team
        modelBuilder.Entity<Team>()
            .HasMany(t => t.AthletesDb)
            .WithOne(a => a.Team)
            .IsRequired()
            .HasForeignKey(a => a.TeamId)
            .OnDelete(DeleteBehavior.Cascade);

        // DivingMeet
        modelBuilder.Entity<DivingMeet>()
            .HasMany(m => m.Teams)
            .WithOne(t => t.DivingMeet)
            .IsRequired()
            .HasForeignKey(t => t.DivingMeetId)
            .OnDelete(DeleteBehavior.Cascade);
        // Deleting a meet also deletes its events, and through the rules below each event's
        // divers, dives and awards.
        modelBuilder.Entity<DivingMeet>()
            .HasMany(m => m.EventsDb)
            .WithOne(e => e.DivingMeet)
            .IsRequired()
            .HasForeignKey(e => e.DivingMeetId)
            .OnDelete(DeleteBehavior.Cascade);

        // DivingEvent
        modelBuilder.Entity<DivingEvent>()
            .HasMany(e => e.PanelJudges)
            .WithOne()
            .IsRequired(false)
            .HasForeignKey(j => j.DivingEventId)
            .OnDelete(DeleteBehavior.Cascade);
        // Removing an event deletes its divers, and each diver's dives are then deleted through
        // the Diver rule further down.
        modelBuilder.Entity<DivingEvent>()
            .HasMany(e => e.DiversDb)
            .WithOne(d => d.DivingEvent)
            .IsRequired()
            .HasForeignKey(d => d.DivingEventId)
            .OnDelete(DeleteBehavior.Cascade);
        modelBuilder.Entity<DivingEvent>()
            .HasMany(e => e.SubEvents)
            .WithOne(d => d.DivingEvent)
            .IsRequired()
            .HasForeignKey(d => d.DivingEventId)
            .OnDelete(DeleteBehavior.Cascade);

        // Diver
        modelBuilder.Entity<Diver>()
            .HasMany(d => d.DivesDb)
            .WithOne(e => e.Diver)
            .IsRequired()
            .HasForeignKey(e => e.DiverId)
            .OnDelete(DeleteBehavior.Cascade);
        // No OnDelete is given, so EF Core's default for a required relationship applies: deleting
        // an athlete cascades to the divers that use it.
        modelBuilder.Entity<Diver>()
            .HasOne(d => d.Athlete)
            .WithMany()
            .IsRequired()
            .HasForeignKey(d => d.AthleteId);
        // Optional and without OnDelete, so EF Core's default is ClientSetNull: SynchroAthleteId
        // on loaded divers is cleared when that athlete is deleted.
        modelBuilder.Entity<Diver>()
            .HasOne(d => d.SynchroAthlete)
            .WithMany()
            .IsRequired(false)
            .HasForeignKey(d => d.SynchroAthleteId);
        // The key name SubEventKey does not follow EF Core's naming convention, so it must be
        // named here for the column to be used as this foreign key.
        modelBuilder.Entity<Diver>()
            .HasOne(d => d.SubEvent)
            .WithMany()
            .IsRequired(false)
            .HasForeignKey(d => d.SubEventKey);

        // Dive
        modelBuilder.Entity<Dive>()
            .HasMany(d => d.AwardsDb)
            .WithOne(a => a.Dive)
            .IsRequired()
            .HasForeignKey(a => a.DiveId)
            .OnDelete(DeleteBehavior.Cascade);

        // Single-sided relationship
        modelBuilder.Entity<DivingEvent>()
            .HasOne(e => e.JudgePattern)
            .WithOne()
            .IsRequired()
            .HasForeignKey<DivingEvent>(e => e.JudgePatternId)
            .OnDelete(DeleteBehavior.Cascade);
        // SetNull clears RefereeId when the referee row is deleted, so the event is kept without a
        // referee.
        modelBuilder.Entity<DivingEvent>()
            .HasOne(e => e.Referee)
            .WithMany()
            .HasForeignKey(e => e.RefereeId)
            .OnDelete(DeleteBehavior.SetNull);
        modelBuilder.Entity<DivingEvent>()
            .HasOne(e => e.AsstReferee)
            .WithMany()
            .HasForeignKey(e => e.AsstRefereeId)
            .OnDelete(DeleteBehavior.SetNull);
        // The mapping rows carry their owner's key in SwimmingSettingsId, named here because it
        // does not follow the convention for DivingSettings.
        modelBuilder.Entity<DivingSettings>().HasMany(e => e.ScoreboardMappings).WithOne()
            .HasForeignKey(d => d.SwimmingSettingsId).OnDelete(DeleteBehavior.Cascade);
        // SettingsVersion stays on the class but has no column, so it is never read from or saved
        // to the database.
        modelBuilder.Entity<DivingSettings>()
            .Ignore(s => s.SettingsVersion);
        // Deleting a pattern deletes its judge number and type rows.
        modelBuilder.Entity<JudgePattern>().HasMany(j => j.JudgeTypes)
            .WithOne(t => t.JudgePattern)
            .IsRequired()
            .HasForeignKey(t => t.JudgePatternId)
            .OnDelete(DeleteBehavior.Cascade);

        FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
        _ = $"{fileVersionInfo.FileMajorPart}.{fileVersionInfo.FileMinorPart}.{fileVersionInfo.FileBuildPart}.{fileVersionInfo.FilePrivatePart}";

        // HasData needs the key set explicitly; migrations insert this row with Id 1, and editing
        // any value here yields a migration that updates that row.
        modelBuilder.Entity<DivingSettings>().HasData(new DivingSettings()
        {
            Id = 1,
            ShowJudgesAwardsOnTerminals = true,
            ShowDiveDdOnTerminals = true,
            SystemCount = 1,
            CurrentSystemIdNumber = 1,
            EnableJudgesHardware = true,
            EnableMultiSystem = false,
            InHoldMode = false,
            ScrollLeaderboard = true,
            LeaderboardCount = null,
            LeaderboardScrollTime = 7,
            OvertakeBPlace = 2,
            OvertakeCPlace = 3,
            ShowDiverAffiliationOnTerminals = true,
            ShowDiverNameOnTerminals = true,
            PaperSize = default(ReportingData.PaperSizes),
            SelectedPrinter = "default",
            EnableReferee = false,
            EnableAsstReferee = false,
            ScoreboardNameCasingIndiv = CommonData.Enums.NameCasing.AsEntered,
            ScreenNameCasingIndiv = CommonData.Enums.NameCasing.AsEntered,
            ScoreboardNameCasingSynchro = CommonData.Enums.NameCasing.AsEntered,
            ScreenNameCasingSynchro = CommonData.Enums.NameCasing.AsEntered,
            LeaderboardNameCasingIndiv = CommonData.Enums.NameCasing.AsEntered,
            LeaderboardNameCasingSynchro = CommonData.Enums.NameCasing.AsEntered,
            ReportNameCasingIndiv = CommonData.Enums.NameCasing.AsEntered,
            ReportNameCasingSynchro = CommonData.Enums.NameCasing.AsEntered,
            ScoreboardNameFormatIndiv = CommonData.Enums.NameFormat.LastNameFirstName,
            ScreenNameFormatIndiv = CommonData.Enums.NameFormat.LastNameFirstName,
            ScoreboardNameFormatSynchro = CommonData.Enums.NameFormat.FirstNameLastName,
            ScreenNameFormatSynchro = CommonData.Enums.NameFormat.FirstNameLastName,
            LeaderboardNameFormatIndiv = CommonData.Enums.NameFormat.LastNameFirstName,
            LeaderboardNameFormatSynchro = CommonData.Enums.NameFormat.FirstNameLastName,
            ReportNameFormatIndiv = CommonData.Enums.NameFormat.LastNameFirstName,
            ReportNameFormatSynchro = CommonData.Enums.NameFormat.FirstNameLastName,
            ScoreboardIntensity = 7,
            EnableAnimations = true
        });

        #endregion One-to-Many relationships
    }
}
