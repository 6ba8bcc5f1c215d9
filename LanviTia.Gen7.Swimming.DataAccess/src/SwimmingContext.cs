/*
 * Maps the swimming data model onto SQLite with Entity Framework Core and decides where that data
 * lives. A context built with a non-blank name uses the file "<name>.db", while any other context
 * shares one in-memory database that stays alive through a static open connection until Reset
 * closes it. OnConfiguring makes that choice per context, and OnModelCreating builds the schema.
 * The schema drops properties marked with EntityExclusionAttribute, links the meet, session,
 * event, heat, lane and split hierarchy with cascading deletes, and guards optional
 * cross-references with Restrict. It also sets database defaults for settings columns and stores
 * TimeSpan values as integer tick columns.
 */
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Settings;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace LanviTia.Gen7.Swimming.DataAccess
{
    /// <summary>
    /// Which constructor built an instance fixes its store for its whole life, because
    /// _databaseName is readonly and is read only in OnConfiguring.
    /// </summary>
    public class SwimmingContext : DbContext
    {
        /// <summary>
        /// An in-memory SQLite database exists only while a connection to it is open, so keeping
        /// this one open lets data outlive each context. Every unnamed context reuses it and so
        /// sees the same tables. Null means no in-memory database currently exists.
        /// </summary>
        private static SqliteConnection _inMemorySqlite;
        /// <summary>
        /// A null, empty or whitespace value selects the in-memory store; anything else becomes a
        /// file name, so "meet1" opens "meet1.db".
        /// </summary>
        private readonly string _databaseName;

        /// <summary>
        /// Leaves _databaseName null, so OnConfiguring attaches the shared in-memory connection.
        /// </summary>
        public SwimmingContext()
        {
        }

        /// <summary>
        /// Passing null, an empty string or whitespace behaves exactly like the parameterless
        /// constructor.
        /// </summary>
        public SwimmingContext(string databaseName)
        {
            _databaseName = databaseName;
        }

        /// <summary>
        /// Each DbSet makes its type an entity with its own table. Types without a DbSet, such as
        /// RecordTag, enter the model only through the navigations configured in OnModelCreating.
        /// </summary>
        public DbSet<Athlete> Athletes { get; set; }
        public DbSet<Lane> Lanes { get; set; }
        public DbSet<PerformanceMetrics> PerformanceMetrics { get; set; }
        public DbSet<RecordTime> RecordTimes { get; set; }
        public DbSet<RelayAthlete> RelayAthletes { get; set; }
        public DbSet<ScoreboardMapping> ScoreboardMappings { get; set; }
        public DbSet<Session> Sessions { get; set; }
        public DbSet<SessionSpecificSettings> SessionSpecificSettings { get; set; }
        public DbSet<SplitTime> SplitTimes { get; set; }
        public DbSet<StartListLane> StartListLanes { get; set; }
        public DbSet<StartList> StartLists { get; set; }
        public DbSet<SwimEvent> SwimEvents { get; set; }
        public DbSet<SwimHeat> SwimHeats { get; set; }
        public DbSet<SwimMeet> SwimMeets { get; set; }
        public DbSet<SwimmingSettings> SwimmingSettings { get; set; }
        public DbSet<Team> Teams { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // IsNullOrWhiteSpace rather than a null check, so a name of "  " does not produce a
            // file called "  .db".
            if (!string.IsNullOrWhiteSpace(_databaseName))
            {
                // Split queries load each included collection with its own SQL statement instead
                // of one large join, which avoids repeating parent rows per child. This applies
                // only to file-backed contexts, so the in-memory store keeps EF Core's default
                // single-query loading.
                optionsBuilder.UseSqlite($"Filename={_databaseName}.db", o => o.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery));
            }
            else
            {
                // The connection is created lazily by the first unnamed context, and later ones
                // reuse it, so the data persists across contexts until Reset.
                if (_inMemorySqlite == null)
                {
                    _inMemorySqlite = new SqliteConnection("Data Source=:memory:");
                    // Opening here creates the in-memory database. EF Core does not close a
                    // connection it was handed already open, so disposing a context keeps the
                    // database alive.
                    _inMemorySqlite.Open();
                }

                // The context is given the connection object rather than a connection string,
                // which is what makes every unnamed context share the same memory database.
                optionsBuilder.UseSqlite(_inMemorySqlite);
            }
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Types scanned for EntityExclusionAttribute. Entity(type) adds a type to the model if
            // it is not already there, so any listed type, ModelBase included, becomes an entity
            // as soon as one of its properties carries the attribute. Lane appearing twice only
            // repeats the same Ignore calls.
            var types = new[]
            {
                typeof(Athlete),
                typeof(Team),
                typeof(RelayAthlete),
                typeof(Session),
                typeof(SwimMeet),
                typeof(ScoreboardMapping),
                typeof(SplitTime),
                typeof(RecordTime),
                typeof(Lane),
                typeof(PerformanceMetrics),
                typeof(SwimmingSettings),
                typeof(Lane),
                typeof(Common.BaseClasses.ModelBase),
                typeof(SwimHeat),
                typeof(RecordTag),
                typeof(SessionSpecificSettings),
                typeof(Common.Settings.SessionSpecificScoreboardMapping),
                typeof(Common.Settings.PerCourseLaneMapping)
            };

            foreach (var parameterType in types)
            {
                // GetProperties returns public properties, inherited ones included, so an
                // attribute declared on a base-class property is found again for every listed type
                // that inherits it.
                foreach (var prop in parameterType.GetProperties())
                {
                    foreach (var attr in prop.GetCustomAttributes(true))
                    {
                        // The "is" test also matches attributes derived from
                        // EntityExclusionAttribute.
                        if (attr is CommonData.Attributes.EntityExclusionAttribute)
                        {
                            // Ignoring by name keeps the property out of the table and out of
                            // change tracking, so its value is never saved or loaded.
                            modelBuilder.Entity(parameterType).Ignore(prop.Name);
                        }
                    }
                }
            }

            // Required and cascading, so a team cannot exist without its meet. Deleting a SwimMeet
            // removes its teams and, through the Team rule below, their athletes.
            modelBuilder.Entity<SwimMeet>()
                .HasMany(m => m.Teams)
                .WithOne(t => t.SwimMeet)
                .IsRequired()
                .HasForeignKey(t => t.SwimMeetId)
                .OnDelete(DeleteBehavior.Cascade);

            // Record tags belong to exactly one meet and are deleted with it.
            modelBuilder.Entity<SwimMeet>()
                .HasMany(m => m.RecordTags)
                .WithOne(r => r.SwimMeet)
                .IsRequired()
                .HasForeignKey(r => r.SwimMeetId)
                .OnDelete(DeleteBehavior.Cascade);

            modelBuilder.Entity<Team>()
                .HasMany(t => t.Athletes)
                .WithOne(a => a.Team)
                .IsRequired()
                .HasForeignKey(a => a.TeamId)
                .OnDelete(DeleteBehavior.Cascade);

            // The main cascade chain starts here. Deleting one SwimMeet removes its sessions,
            // their events, those events' heats, the heats' lanes and the lanes' split times,
            // following the Cascade rules below.
            modelBuilder.Entity<SwimMeet>()
                .HasMany(m => m.Sessions)
                .WithOne(t => t.SwimMeet)
                .IsRequired()
                .HasForeignKey(t => t.SwimMeetId)
                .OnDelete(DeleteBehavior.Cascade);

            modelBuilder.Entity<Session>()
                .HasMany(m => m.Events)
                .WithOne(t => t.Session)
                .IsRequired()
                .HasForeignKey(t => t.SessionId)
                .OnDelete(DeleteBehavior.Cascade);

            // One-to-one with the foreign key on SessionSpecificSettings.SessionId, so the
            // settings row is the dependent. Each settings row must point at a session and is
            // deleted with it.
            modelBuilder.Entity<Session>()
                .HasOne(m => m.Settings)
                .WithOne(t => t.Session)
                .IsRequired()
                .HasForeignKey<SessionSpecificSettings>(t => t.SessionId)
                .OnDelete(DeleteBehavior.Cascade);

            // HasDefaultValue marks the column as generated on add, so when EF inserts a Session
            // whose string is null it omits the column and SQLite stores "0,0,0,0" instead.
            modelBuilder.Entity<Session>().Property(s => s.SerialCourseConfigIdsString).HasDefaultValue("0,0,0,0");

            // This link has no inverse navigation and is not marked IsRequired, so whether a start
            // list may exist without a session follows the nullability of SessionId's CLR type.
            modelBuilder.Entity<Session>()
                .HasMany(s => s.StartLists)
                .WithOne()
                .HasForeignKey(sl => sl.SessionId)
                .OnDelete(DeleteBehavior.Cascade);

            var sessionSettings = modelBuilder.Entity<SessionSpecificSettings>();

            // No foreign key property is named, so EF adds a shadow foreign key column by
            // convention. IsRequired makes every mapping row belong to one settings row.
            sessionSettings.HasMany(s => s.ScoreboardMappings)
                .WithOne()
                .IsRequired()
                .OnDelete(DeleteBehavior.Cascade);

            // Uses the same shadow-key pattern as the scoreboard mappings: each lane mapping row
            // is owned by one settings row and deleted with it.
            modelBuilder.Entity<SessionSpecificSettings>()
                .HasMany(s => s.PerCourseLaneMappings)
                .WithOne()
                .IsRequired()
                .OnDelete(DeleteBehavior.Cascade);

            modelBuilder.Entity<SessionSpecificSettings>().Property(s => s.ScoreboardSingleLineModuleListString).HasDefaultValue("");

            // The property maps to a column named "LaneMapping". Renaming either side without a
            // matching migration breaks reading existing database files.
            modelBuilder.Entity<SessionSpecificSettings>().Property(s => s.NearEndLaneMapping).HasColumnName("LaneMapping");

            // Record times belong to one event and are removed with it.
            modelBuilder.Entity<SwimEvent>()
                .HasMany(m => m.RecordTimes)
                .WithOne(r => r.SwimEvent)
                .IsRequired()
                .HasForeignKey(r => r.SwimEventId)
                .OnDelete(DeleteBehavior.Cascade);

            modelBuilder.Entity<SwimEvent>()
                .HasMany(e => e.Heats)
                .WithOne(h => h.SwimEvent)
                .IsRequired()
                .HasForeignKey(h => h.SwimEventId)
                .OnDelete(DeleteBehavior.Cascade);

            // Both segment links are optional self-references with Restrict. Deleting an event
            // that another event still points to as its previous or next segment is refused rather
            // than cascaded or nulled.
            modelBuilder.Entity<SwimEvent>()
                .HasOne(e => e.PreviousSegment)
                .WithMany()
                .IsRequired(false)
                .HasForeignKey(e => e.PreviousNextSegmentEventId)
                .OnDelete(DeleteBehavior.Restrict);

            modelBuilder.Entity<SwimEvent>()
                .HasOne(e => e.NextSegment)
                .WithMany()
                .IsRequired(false)
                .HasForeignKey(e => e.NextSegmentEventId)
                .OnDelete(DeleteBehavior.Restrict);

            // No foreign key property is named, so the lane's athlete link uses a convention or
            // shadow key. Restrict means an athlete still assigned to a lane cannot be deleted.
            modelBuilder.Entity<Lane>()
                .HasOne(l => l.Athlete)
                .WithMany()
                .IsRequired(false)
                .OnDelete(DeleteBehavior.Restrict);

            // Relay athlete rows are optional on the lane side but are deleted together with their
            // lane.
            modelBuilder.Entity<Lane>()
                .HasMany(l => l.RelayAthletes)
                .WithOne(ra => ra.Lane)
                .IsRequired(false)
                .HasForeignKey(ra => ra.LaneId)
                .OnDelete(DeleteBehavior.Cascade);

            // The relay entry's athlete is optional, and Restrict blocks deleting an athlete while
            // any relay entry references them.
            modelBuilder.Entity<RelayAthlete>()
                .HasOne(l => l.Athlete)
                .WithMany()
                .IsRequired(false)
                .HasForeignKey(e => e.AthleteId)
                .OnDelete(DeleteBehavior.Restrict);

            // Split times require a lane and are deleted with it, which is the last step of the
            // meet cascade.
            modelBuilder.Entity<Lane>()
                .HasMany(l => l.SplitTimes)
                .WithOne(s => s.Lane)
                .IsRequired()
                .HasForeignKey(s => s.LaneId)
                .OnDelete(DeleteBehavior.Cascade);

            modelBuilder.Entity<SwimHeat>()
                .HasMany(r => r.Lanes)
                .WithOne(l => l.SwimHeat)
                .IsRequired()
                .HasForeignKey(s => s.SwimHeatId)
                .OnDelete(DeleteBehavior.Cascade);

            // The foreign key sits on SwimHeat.PerformanceMetricsId, so the heat is the dependent.
            // Every heat needs a metrics row, and deleting that metrics row deletes the heat along
            // with its lanes and splits. Deleting a heat leaves its metrics row in place.
            modelBuilder.Entity<SwimHeat>()
                .HasOne(r => r.PerformanceMetrics)
                .WithOne(p => p.SwimHeat)
                .IsRequired()
                .HasForeignKey<SwimHeat>(p => p.PerformanceMetricsId)
                .OnDelete(DeleteBehavior.Cascade);

            // The global settings own their own scoreboard mapping rows through a shadow foreign
            // key, separate from the session-specific ones.
            modelBuilder.Entity<SwimmingSettings>()
                .HasMany(s => s.ScoreboardMappings)
                .WithOne()
                .IsRequired()
                .OnDelete(DeleteBehavior.Cascade);

            // Each split may point at the split before it. Restrict stops a split from being
            // deleted while a later split still references it.
            modelBuilder.Entity<SplitTime>()
                .HasOne(s => s.PreviousSplit)
                .WithMany()
                .IsRequired(false)
                .HasForeignKey(s => s.PreviousSplitId)
                .OnDelete(DeleteBehavior.Restrict);

            // HasDefaultValue alone would make EF skip CLR-default values on insert and let the
            // database fill them in. ValueGeneratedNever overrides that, so EF always writes the
            // property's actual value. The defaults then only fill rows written without the
            // column, such as existing rows when a migration adds it.
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.NearEndCableHarnessEnd).HasDefaultValue(Common.Enums.TimingEventEnd.Near).ValueGeneratedNever();
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.FarEndCableHarnessEnd).HasDefaultValue(Common.Enums.TimingEventEnd.Far).ValueGeneratedNever();
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.NearEndCableHarnessPool).HasDefaultValue(1).ValueGeneratedNever();
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.FarEndCableHarnessPool).HasDefaultValue(1).ValueGeneratedNever();
            // A null default on a nullable column, kept with ValueGeneratedNever so EF still
            // writes whatever value the entity holds.
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.BlueSquarePrimaryPool).HasDefaultValue(null).ValueGeneratedNever();
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.BlackDiamondPrimaryPool).HasDefaultValue(null).ValueGeneratedNever();
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.BlueSquareOutputProtocol).HasDefaultValue(Common.Enums.ScoreboardOutputProtocol.WelvanixEnhanced).ValueGeneratedNever();
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.BlackDiamondOutputProtocol).HasDefaultValue(Common.Enums.ScoreboardOutputProtocol.WelvanixEnhanced).ValueGeneratedNever();
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.MMAlphaUdpServiceMode).HasDefaultValue(Common.Enums.MMAlphaUdpServiceMode.None).ValueGeneratedNever();
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.TimerStartInputPool).HasDefaultValue(1).ValueGeneratedNever();
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.TimerStartInputEnd).HasDefaultValue(Common.Enums.TimingEventEnd.Near).ValueGeneratedNever();
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.TimerStartInputSpeedLightSegment).HasDefaultValue(null).ValueGeneratedNever();
            // Because value generation is disabled, an entity holding false is stored as false
            // rather than being replaced by the true default.
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.ArchLightOnDuringRaces).HasDefaultValue(true).ValueGeneratedNever();
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.KeepTimesOnBoardForOffLanesAfterReset).HasDefaultValue(true).ValueGeneratedNever();
            modelBuilder.Entity<SwimmingSettings>().Property(s => s.ScoreboardDisplayForDq).HasDefaultValue(Common.Enums.ScoreboardDisplayForDq.ShowFinishTime).ValueGeneratedNever();

            // The session-specific settings carry the same two defaults as the global
            // SwimmingSettings, configured the same way.
            modelBuilder.Entity<SessionSpecificSettings>().Property(s => s.KeepTimesOnBoardForOffLanesAfterReset).HasDefaultValue(true).ValueGeneratedNever();
            modelBuilder.Entity<SessionSpecificSettings>().Property(s => s.ScoreboardDisplayForDq).HasDefaultValue(Common.Enums.ScoreboardDisplayForDq.ShowFinishTime).ValueGeneratedNever();


            // No foreign key or IsRequired is given, so EF infers the key by convention. Deleting
            // a StartList deletes its lanes.
            modelBuilder.Entity<StartList>()
                .HasMany(l => l.Lanes)
                .WithOne()
                .OnDelete(DeleteBehavior.Cascade);

            // Both nullable record times use NullableTimeSpanToTicksConverter, while the other
            // time columns below use the built-in long conversion.
            modelBuilder.Entity<StartList>()
                .Property(l => l.RecordTime1)
                .HasConversion(new NullableTimeSpanToTicksConverter());

            modelBuilder.Entity<StartList>()
                .Property(l => l.RecordTime2)
                .HasConversion(new NullableTimeSpanToTicksConverter());

            // HasConversion<long>() stores a TimeSpan as its tick count (100 ns units), which
            // SQLite can compare and sort as an integer. For example, 1:02.35 is 62.35 s, or
            // 623,500,000 ticks. The "Ticks" column names must match the existing schema.
            modelBuilder.Entity<Lane>()
                .Property(l => l.BackupATime)
                .HasColumnName("BackupATimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<Lane>()
                .Property(l => l.BackupBTime)
                .HasColumnName("BackupBTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<Lane>()
                .Property(l => l.BackupCTime)
                .HasColumnName("BackupCTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<Lane>()
                .Property(l => l.CalculatedBackupTime)
                .HasColumnName("CalculatedBackupTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<Lane>()
                .Property(l => l.CalculatedWatchTime)
                .HasColumnName("CalculatedWatchTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<Lane>()
                .Property(l => l.OriginalBackupATime)
                .HasColumnName("OriginalBackupATimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<Lane>()
                .Property(l => l.OriginalBackupBTime)
                .HasColumnName("OriginalBackupBTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<Lane>()
                .Property(l => l.OriginalBackupCTime)
                .HasColumnName("OriginalBackupCTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<Lane>()
                .Property(l => l.OriginalOfficialFinishTime)
                .HasColumnName("OriginalOfficialFinishTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<Lane>()
                .Property(l => l.OriginalStartReaction)
                .HasColumnName("OriginalStartReactionTicks")
                .HasConversion<long>();

            // The current official time and its Original copy are separate columns, so overwriting
            // one leaves the other untouched.
            modelBuilder.Entity<Lane>()
                .Property(l => l.OfficialFinishTime)
                .HasColumnName("OfficialFinishTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<Lane>()
                .Property(l => l.StartReaction)
                .HasColumnName("StartReactionTicks")
                .HasConversion<long>();

            modelBuilder.Entity<Lane>()
                .Property(l => l.WatchATime)
                .HasColumnName("WatchATimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<Lane>()
                .Property(l => l.WatchBTime)
                .HasColumnName("WatchBTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<Lane>()
                .Property(l => l.WatchCTime)
                .HasColumnName("WatchCTimeTicks")
                .HasConversion<long>();

            // SplitTime reuses the Lane column names, which is fine because each entity has its
            // own table.
            modelBuilder.Entity<SplitTime>()
                .Property(l => l.BackupATime)
                .HasColumnName("BackupATimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SplitTime>()
                .Property(l => l.BackupBTime)
                .HasColumnName("BackupBTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SplitTime>()
                .Property(l => l.BackupCTime)
                .HasColumnName("BackupCTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SplitTime>()
                .Property(l => l.OriginalBackupATime)
                .HasColumnName("OriginalBackupATimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SplitTime>()
                .Property(l => l.OriginalBackupBTime)
                .HasColumnName("OriginalBackupBTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SplitTime>()
                .Property(l => l.OriginalBackupCTime)
                .HasColumnName("OriginalBackupCTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SplitTime>()
                .Property(l => l.OriginalPadTime)
                .HasColumnName("OriginalPadTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SplitTime>()
                .Property(l => l.OriginalRelayTime)
                .HasColumnName("OriginalRelayTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SplitTime>()
                .Property(l => l.PadTime)
                .HasColumnName("PadTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SplitTime>()
                .Property(l => l.RelayTime)
                .HasColumnName("RelayTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SplitTime>()
                .Property(l => l.SubtractiveTime)
                .HasColumnName("SubtractiveTimeTicks")
                .HasConversion<long>();

            // Record times are stored as ticks in the "TimeTicks" column.
            modelBuilder.Entity<RecordTime>()
                .Property(l => l.Time)
                .HasColumnName("TimeTicks")
                .HasConversion<long>();

            // These session-level intervals and delays are stored as ticks, with the same column
            // names the global SwimmingSettings mapping uses further down.
            modelBuilder.Entity<SessionSpecificSettings>()
                .Property(l => l.BackupButtonAdjustment)
                .HasColumnName("BackupButtonAdjustmentTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SessionSpecificSettings>()
                .Property(l => l.BackupComparisonInterval)
                .HasColumnName("BackupComparisonIntervalTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SessionSpecificSettings>()
                .Property(l => l.FarEndPadDelay)
                .HasColumnName("FarEndPadDelayTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SessionSpecificSettings>()
                .Property(l => l.NearEndPadDelay)
                .HasColumnName("NearEndPadDelayTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SessionSpecificSettings>()
                .Property(l => l.PadDelayAtStart)
                .HasColumnName("PadDelayAtStartTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SessionSpecificSettings>()
                .Property(l => l.RelayJudgingInterval)
                .HasColumnName("RelayJudgingIntervalTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SessionSpecificSettings>()
                .Property(l => l.ScoreboardPhasingTime)
                .HasColumnName("ScoreboardPhasingTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SessionSpecificSettings>()
                .Property(l => l.ScoreboardSingleLineStepTime)
                .HasColumnName("ScoreboardSingleLineStepTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SessionSpecificSettings>()
                .Property(l => l.SplitDisplayTime1)
                .HasColumnName("SplitDisplayTimeTicks1")
                .HasConversion<long>();

            modelBuilder.Entity<SessionSpecificSettings>()
                .Property(l => l.SplitDisplayTime2)
                .HasColumnName("SplitDisplayTimeTicks2")
                .HasConversion<long>();

            // The global settings intervals use the same tick conversion. The column names here
            // are exactly what the tables contain, so changing one needs a matching migration.
            modelBuilder.Entity<SwimmingSettings>()
                .Property(l => l.BackupButtonAdjustment)
                .HasColumnName("BackupButtonAdjustmentTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SwimmingSettings>()
                .Property(l => l.BackupComparisonInterval)
                .HasColumnName("BackupComparisonIntervalTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SwimmingSettings>()
                .Property(l => l.FarEndPadDelay)
                .HasColumnName("FarEndPadDelayTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SwimmingSettings>()
                .Property(l => l.NearEndPadDelay)
                .HasColumnName("NearEndPadDelayTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SwimmingSettings>()
                .Property(l => l.PadDelayAtStart)
                .HasColumnName("PadDelayAtStartTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SwimmingSettings>()
                .Property(l => l.RelayJudgingInterval)
                .HasColumnName("RelayJudgingIntervalTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SwimmingSettings>()
                .Property(l => l.DefaultScoreboardPhasingTime)
                .HasColumnName("DefaultDefaultScoreboardPhasingTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SwimmingSettings>()
                .Property(l => l.DefaultScoreboardSingleLineStepTime)
                .HasColumnName("DefaultScoreboardSingleLineStepTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<SwimmingSettings>()
                .Property(l => l.SplitDisplayTime1)
                .HasColumnName("SplitDisplayTimeTicks1")
                .HasConversion<long>();

            modelBuilder.Entity<SwimmingSettings>()
                .Property(l => l.SplitDisplayTime2)
                .HasColumnName("SplitDisplayTimeTicks2")
                .HasConversion<long>();

            // The heat-level backup adjustment and comparison interval are also stored as ticks.
            modelBuilder.Entity<SwimHeat>()
               .Property(l => l.BackupTimeAdjustment)
               .HasColumnName("BackupTimeAdjustmentTicks")
               .HasConversion<long>();

            modelBuilder.Entity<SwimHeat>()
               .Property(l => l.BackupComparisonInterval)
               .HasColumnName("BackupComparisonIntervalTicks")
               .HasConversion<long>();

        }

        /// <summary>
        /// Discards the shared in-memory database. The next unnamed context opens a fresh, empty
        /// one that has no tables until something creates them. This must follow at least one
        /// in-memory configuration, because on a null field Close throws NullReferenceException.
        /// </summary>
        public static void Reset()
        {
            // Closing the last connection to an in-memory SQLite database destroys its contents.
            _inMemorySqlite.Close();
            // Clearing the field makes OnConfiguring open a new connection instead of reusing the
            // closed one.
            _inMemorySqlite = null;
        }
    }
}
