/*
 * Describes to Entity Framework Core the model that the DivingContext migrations were last built
 * against, mapping the diving meet entities and app settings to SQLite tables that use only
 * INTEGER and TEXT column types. BuildModel replays the model in three passes on the ModelBuilder
 * it is given. The first pass declares each entity's columns, key, indexes and table, plus one
 * seeded settings row. The second pass wires foreign keys and their delete behavior, and the third
 * declares the collection navigations on the principal side. When a new migration is added, EF
 * compares the current DivingContext model with this snapshot, so any hand edit here changes what
 * the next migration will contain.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace LanviTia.Gen7.Diving.DataAccess.Migrations
{
    [DbContext(typeof(DivingContext))]
    partial class DivingContextModelSnapshot : ModelSnapshot
    {
        /// <summary>
        /// EF calls this when it needs the last migrated model; it shares no state beyond the
        /// builder passed in. Entities are named by full type-name strings rather than typeof, so
        /// the snapshot describes the schema without binding to the current model classes. The same
        /// entity name appears up to three times below, once per pass, and EF merges those blocks
        /// into one entity type.
        /// </summary>
        protected override void BuildModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Records which EF Core tool version last wrote this snapshot; EF reads it as metadata
            // only and it adds nothing to the schema.
            modelBuilder.HasAnnotation("ProductVersion", "9.0.8");

            // Athletes rows hang off a Team through TeamId, and Divers rows later point back at
            // them through AthleteId and SynchroAthleteId.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
                    // Each of the thirteen entities here uses an int Id key generated on add, so
                    // SQLite assigns the number when the row is inserted and EF reads it back
                    // after SaveChanges; code should not set it on new objects.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Status, gender and similar fields appear here as int columns, so the table
                    // holds bare numbers and their meaning lives only in the model code;
                    // renumbering those values would silently change what existing rows mean.
                    b.Property<int>("AthleteStatus")
                        .HasColumnType("INTEGER");

                    b.Property<int>("BirthYear")
                        .HasColumnType("INTEGER");

                    // IsRequired makes this column NOT NULL. Because the file runs with nullable
                    // annotations disabled, a string column without IsRequired, such as SchoolYear
                    // below, accepts null.
                    b.Property<string>("FamilyName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<int>("Gender")
                        .HasColumnType("INTEGER");

                    b.Property<string>("GivenName")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<string>("SchoolYear")
                        .HasColumnType("TEXT");

                    // TeamId is non-nullable and the relationship in the second pass is required,
                    // so an athlete cannot be saved without an existing team.
                    b.Property<int>("TeamId")
                        .HasColumnType("INTEGER");

                    // A plain int with no index and no uniqueness constraint: two athletes may
                    // share a value, and 0 is stored like any other number.
                    b.Property<int>("WorldAquaticsId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Indexes on foreign-key columns such as this one let lookups by team and
                    // cascade deletes find child rows without a full table scan.
                    b.HasIndex("TeamId");

                    b.ToTable("Athletes");
                });

            // Dives rows belong to one Diver each; their JudgesAwards children are linked in the
            // second pass.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Dive", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // SQLite has no decimal type, so decimals are stored as TEXT to keep exact
                    // digits. Comparisons inside SQLite on these columns are textual: "10.5" sorts
                    // before "9.0". The same applies to every decimal column below, such as Score,
                    // StartingScore and Award.
                    b.Property<decimal>("DegreeOfDifficulty")
                        .HasColumnType("TEXT");

                    // DiveNumber and DiveNumberB are both optional TEXT, so either can be null or
                    // empty independently of the other.
                    b.Property<string>("DiveNumber")
                        .HasColumnType("TEXT");

                    b.Property<string>("DiveNumberB")
                        .HasColumnType("TEXT");

                    b.Property<int>("DiveStatus")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DiverId")
                        .HasColumnType("INTEGER");

                    // bool properties map to INTEGER columns holding 0 or 1.
                    b.Property<bool>("IsVoluntary")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MeetManagementId")
                        .HasColumnType("TEXT");

                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    // The nullable decimals on this entity let a missing value be stored as null,
                    // which stays distinct from a stored 0.
                    b.Property<decimal?>("PanelAverageAward")
                        .HasColumnType("TEXT");

                    b.Property<int?>("RankAfterRound")
                        .HasColumnType("INTEGER");

                    b.Property<decimal?>("Score")
                        .HasColumnType("TEXT");

                    b.Property<decimal?>("SubTotal")
                        .HasColumnType("TEXT");

                    // TimeSpan is non-nullable here and is stored as TEXT, like every date and
                    // time value in this model.
                    b.Property<TimeSpan>("TimeToComplete")
                        .HasColumnType("TEXT");

                    b.Property<decimal?>("TotalAfterRound")
                        .HasColumnType("TEXT");

                    b.Property<int>("TowerLevel")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // Supports loading all dives of one diver and the cascade from Divers to
                    // Dives.
                    b.HasIndex("DiverId");

                    b.ToTable("Dives");
                });

            // Divers rows tie an athlete to a DivingEvent and carry the per-entry state: order,
            // cut status, scores and an optional synchro partner.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Diver", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // AthleteId and SynchroAthleteId both reference Athletes; the first is
                    // required and cascades, the second is optional and does not.
                    b.Property<int>("AthleteId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("AthleteStatus")
                        .HasColumnType("INTEGER");

                    // CutAfterRound is nullable and independent of the IsCut flag; no constraint
                    // keeps the two consistent, so the code that writes them must.
                    b.Property<int?>("CutAfterRound")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DivingEventId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsAlternate")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsCut")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDisqualified")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MeetManagementId")
                        .HasColumnType("TEXT");

                    // Order and OriginalOrder are nullable while RecvdOrder is not; none of the
                    // three is indexed or unique, so the database accepts duplicate or missing
                    // orders.
                    b.Property<int?>("Order")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("OriginalOrder")
                        .HasColumnType("INTEGER");

                    b.Property<int>("RecvdOrder")
                        .HasColumnType("INTEGER");

                    b.Property<decimal?>("StartingScore")
                        .HasColumnType("TEXT");

                    // SubEventId is a plain column with no relationship; the link to SubEvents
                    // goes through SubEventKey.
                    b.Property<int>("SubEventId")
                        .HasColumnType("INTEGER");

                    // SubEventKey is the foreign key used by the SubEvent relationship in the
                    // second pass and is the one of the two that gets an index.
                    b.Property<int>("SubEventKey")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("SynchroAthleteId")
                        .HasColumnType("INTEGER");

                    // TimeEntered is a required DateTime stored as TEXT.
                    b.Property<DateTime>("TimeEntered")
                        .HasColumnType("TEXT");

                    b.Property<decimal?>("TotalScore")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Diver carries four indexes, one per foreign key: AthleteId, DivingEventId,
                    // SubEventKey and SynchroAthleteId.
                    b.HasIndex("AthleteId");

                    b.HasIndex("DivingEventId");

                    b.HasIndex("SubEventKey");

                    b.HasIndex("SynchroAthleteId");

                    b.ToTable("Divers");
                });

            // DivingEvents rows sit under a DivingMeet and own Divers, SubEvents and panel Judges;
            // each also points at exactly one JudgePattern and optionally at two Judges.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // AsstRefereeId and RefereeId are nullable keys into Judges; deleting the
                    // referenced judge clears them rather than removing the event.
                    b.Property<int?>("AsstRefereeId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("CustomAgeGroupString")
                        .HasColumnType("TEXT");

                    b.Property<string>("CutDescriptionString")
                        .HasColumnType("TEXT");

                    // DiverOrder and DiverOrderSet are independent columns with no constraint
                    // linking them.
                    b.Property<int>("DiverOrder")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("DiverOrderSet")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DivingBoard")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DivingEventStatus")
                        .HasColumnType("INTEGER");

                    // Required link to the owning meet; deleting the meet deletes this event
                    // through the cascade set in the second pass.
                    b.Property<int>("DivingMeetId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventGender")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("EventNumber")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventRound")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventType")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("FromMeetManagement")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsSynchro")
                        .HasColumnType("INTEGER");

                    // Non-nullable, and made unique by the index below, so each event needs its
                    // own JudgePattern row.
                    b.Property<int>("JudgePatternId")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LowerAge")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MeetManagementMetadata")
                        .HasColumnType("TEXT");

                    b.Property<int>("NumberOfRounds")
                        .HasColumnType("INTEGER");

                    // Round assignments for the two panels are stored as free TEXT; the database
                    // imposes no format on them.
                    b.Property<string>("PanelARoundsString")
                        .HasColumnType("TEXT");

                    b.Property<string>("PanelBRoundsString")
                        .HasColumnType("TEXT");

                    b.Property<int?>("RefereeId")
                        .HasColumnType("INTEGER");

                    // StartTime is an optional DateTime; null is stored when no time is set.
                    b.Property<DateTime?>("StartTime")
                        .HasColumnType("TEXT");

                    b.Property<string>("Tag")
                        .HasColumnType("TEXT");

                    b.Property<int?>("UpperAge")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("UseHighSchoolDDs")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("AsstRefereeId");

                    b.HasIndex("DivingMeetId");

                    // The unique index turns the pattern link into one-to-one: saving a second
                    // event with a JudgePatternId already used by another event fails with a
                    // SQLite constraint error.
                    b.HasIndex("JudgePatternId")
                        .IsUnique();

                    b.HasIndex("RefereeId");

                    b.ToTable("DivingEvents");
                });

            // DivingMeets has no foreign key of its own and sits at the root of the delete
            // cascades; its Teams and DivingEvents hang off DivingMeetId.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingMeet", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // EndDate is optional while StartDate below is required, so a meet can be
                    // saved with only a start date.
                    b.Property<DateTime?>("EndDate")
                        .HasColumnType("TEXT");

                    b.Property<string>("Host")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsArchived")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Location")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("StartDate")
                        .HasColumnType("TEXT");

                    // Title is the only required string on the meet; Host and Location may be
                    // null.
                    b.Property<string>("Title")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("DivingMeets");
                });

            // Judges rows serve two roles: panel members linked by DivingEventId, and referees or
            // assistant referees linked from DivingEvents.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Judge", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    // Nullable, so a judge can exist with no event; only judges with a value here
                    // take part in the panel cascade.
                    b.Property<int?>("DivingEventId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("FamilyName")
                        .HasColumnType("TEXT");

                    b.Property<string>("GivenName")
                        .HasColumnType("TEXT");

                    b.Property<int>("Number")
                        .HasColumnType("INTEGER");

                    // Panel and Team are free TEXT columns with no link to other tables.
                    b.Property<string>("Panel")
                        .HasColumnType("TEXT");

                    b.Property<string>("Team")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("DivingEventId");

                    b.ToTable("Judges");
                });

            // JudgeNumberAndTypes rows list the numbered judge slots of one JudgePattern, each
            // with a JudgeType.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgeNumberAndType", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("JudgePatternId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JudgeType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Number")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("JudgePatternId");

                    b.ToTable("JudgeNumberAndTypes");
                });

            // JudgePatterns has no foreign keys; DivingEvents reference it one-to-one and
            // JudgeNumberAndTypes reference it many-to-one.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgePattern", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NumberOfJudges")
                        .HasColumnType("INTEGER");

                    // No check constraint ties NumberOfScoresCastOut to NumberOfJudges, so the
                    // database will store a cast-out count larger than the panel.
                    b.Property<int>("NumberOfScoresCastOut")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("JudgePatterns");
                });

            // JudgesAwards rows hold one judge's award for one Dive, identified by JudgeNumber and
            // JudgeType rather than by a link to Judges.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgesAward", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<decimal?>("Award")
                        .HasColumnType("TEXT");

                    // CastOutStatus, IsUsed and TakeAverage are stored per award, so the outcome
                    // of dropping scores is kept in the row.
                    b.Property<int>("CastOutStatus")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DiveId")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsUsed")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JudgeNumber")
                        .HasColumnType("INTEGER");

                    b.Property<int>("JudgeType")
                        .HasColumnType("INTEGER");

                    // OriginalAward sits beside Award; both are nullable decimals stored as TEXT,
                    // so either can be null.
                    b.Property<decimal?>("OriginalAward")
                        .HasColumnType("TEXT");

                    b.Property<bool>("TakeAverage")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("DiveId");

                    b.ToTable("JudgesAwards");
                });

            // SubEvents rows split a DivingEvent into parts with their own board, gender, age
            // range and round settings.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.SubEvent", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("CustomAgeGroupString")
                        .HasColumnType("TEXT");

                    b.Property<string>("CutDescriptionString")
                        .HasColumnType("TEXT");

                    b.Property<int>("DivingBoard")
                        .HasColumnType("INTEGER");

                    b.Property<int>("DivingEventId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventGender")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventRound")
                        .HasColumnType("INTEGER");

                    b.Property<int>("EventType")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LowerAge")
                        .HasColumnType("INTEGER");

                    b.Property<int>("NumberOfRounds")
                        .HasColumnType("INTEGER");

                    // Order is a required int with no uniqueness index, so two subevents of one
                    // event may share the same value.
                    b.Property<int>("Order")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Tag")
                        .HasColumnType("TEXT");

                    b.Property<int?>("UpperAge")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("DivingEventId");

                    b.ToTable("SubEvents");
                });

            // Teams rows belong to one DivingMeet and own that meet's Athletes.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Team", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Abbreviation")
                        .HasColumnType("TEXT");

                    b.Property<int>("DivingMeetId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("DivingMeetId");

                    b.ToTable("Teams");
                });

            // DivingSettings holds app-wide options in one table, with one row seeded by HasData
            // below.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.DivingSettings", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("AccentName")
                        .HasColumnType("TEXT");

                    b.Property<bool>("AutoSendStartlist")
                        .HasColumnType("INTEGER");

                    b.Property<string>("BackupLocation")
                        .HasColumnType("TEXT");

                    // CurrentSystemIdNumber and SystemCount are both seeded to 1; no constraint
                    // keeps the first within the second.
                    b.Property<int>("CurrentSystemIdNumber")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableAnimations")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableAsstReferee")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableAutomaticBackup")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableJudgesHardware")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableMultiSystem")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("EnableReferee")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("InHoldMode")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("LeaderboardCount")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LeaderboardNameCasingIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LeaderboardNameCasingSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LeaderboardNameFormatIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LeaderboardNameFormatSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("LeaderboardScrollTime")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OvertakeBPlace")
                        .HasColumnType("INTEGER");

                    b.Property<int>("OvertakeCPlace")
                        .HasColumnType("INTEGER");

                    b.Property<int>("PaperSize")
                        .HasColumnType("INTEGER");

                    // Seeded as false, so a fresh database starts with this flag clear.
                    b.Property<bool>("PreEfCoreDataMigrated")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("PrintSponsorMessage")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ReportNameCasingIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ReportNameCasingSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ReportNameFormatIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ReportNameFormatSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardIntensity")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardNameCasingIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardNameCasingSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardNameFormatIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScoreboardNameFormatSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScreenNameCasingIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScreenNameCasingSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScreenNameFormatIndiv")
                        .HasColumnType("INTEGER");

                    b.Property<int>("ScreenNameFormatSynchro")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ScrollLeaderboard")
                        .HasColumnType("INTEGER");

                    // SelectedPrinter, AccentName, BackupLocation and LeaderboardCount have no
                    // seed value, so they are null in the seeded row.
                    b.Property<string>("SelectedPrinter")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShowDiveDdOnTerminals")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowDiverAffiliationOnTerminals")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowDiverNameOnTerminals")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShowJudgesAwardsOnTerminals")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SystemCount")
                        .HasColumnType("INTEGER");

                    b.Property<string>("ThemeName")
                        .HasColumnType("TEXT");

                    b.Property<bool>("UseHighSchoolDDsByDefault")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("DivingSettings");

                    // HasData needs an explicit key, so the row uses Id = 1 even though Id is
                    // generated on add. Changing any value here in the model makes the next
                    // migration update row 1, and removing the block would make it delete that
                    // row.
                    b.HasData(
                        new
                        {
                            Id = 1,
                            AutoSendStartlist = false,
                            CurrentSystemIdNumber = 1,
                            EnableAnimations = true,
                            EnableAsstReferee = false,
                            EnableAutomaticBackup = false,
                            EnableJudgesHardware = true,
                            EnableMultiSystem = false,
                            EnableReferee = false,
                            InHoldMode = false,
                            LeaderboardNameCasingIndiv = 1,
                            LeaderboardNameCasingSynchro = 1,
                            LeaderboardNameFormatIndiv = 3,
                            LeaderboardNameFormatSynchro = 1,
                            LeaderboardScrollTime = 7,
                            OvertakeBPlace = 2,
                            OvertakeCPlace = 3,
                            PaperSize = 0,
                            PreEfCoreDataMigrated = false,
                            PrintSponsorMessage = false,
                            ReportNameCasingIndiv = 1,
                            ReportNameCasingSynchro = 1,
                            ReportNameFormatIndiv = 3,
                            ReportNameFormatSynchro = 1,
                            ScoreboardIntensity = 7,
                            ScoreboardNameCasingIndiv = 1,
                            ScoreboardNameCasingSynchro = 1,
                            ScoreboardNameFormatIndiv = 3,
                            ScoreboardNameFormatSynchro = 1,
                            ScreenNameCasingIndiv = 1,
                            ScreenNameCasingSynchro = 1,
                            ScreenNameFormatIndiv = 3,
                            ScreenNameFormatSynchro = 1,
                            ScrollLeaderboard = true,
                            ThemeName = "default",
                            ShowDiveDdOnTerminals = true,
                            ShowDiverAffiliationOnTerminals = true,
                            ShowDiverNameOnTerminals = true,
                            ShowJudgesAwardsOnTerminals = true,
                            SystemCount = 1,
                            UseHighSchoolDDsByDefault = false
                        });
                });

            // ScoreboardMapping rows belong to a DivingSettings row and map channel numbers to
            // modules; note the table name is singular, unlike the others.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<int>("ChannelNumber")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDynamicModule")
                        .HasColumnType("INTEGER");

                    b.Property<int?>("MappedModule")
                        .HasColumnType("INTEGER");

                    // This column is the foreign key to DivingSettings used by the relationship in
                    // the second pass, despite its name.
                    b.Property<int>("SwimmingSettingsId")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("SwimmingSettingsId");

                    b.ToTable("ScoreboardMapping");
                });

            // Second pass: each relationship names its principal, the navigation on each side and
            // the foreign-key column declared in the first pass.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Athlete", b =>
                {
                    // Required and cascading: deleting a Team deletes its Athletes, and through
                    // the Diver relationship below, their Divers, Dives and JudgesAwards.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Team", "Team")
                        .WithMany("AthletesDb")
                        .HasForeignKey("TeamId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Team");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Dive", b =>
                {
                    // Required and cascading: deleting a Diver deletes its Dives, and through
                    // JudgesAward below, their awards.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Diver", "Diver")
                        .WithMany("DivesDb")
                        .HasForeignKey("DiverId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Diver");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Diver", b =>
                {
                    // WithMany() with no name means Athlete has no collection of its divers; the
                    // cascade still removes a diver whose AthleteId matches a deleted athlete.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "Athlete")
                        .WithMany()
                        .HasForeignKey("AthleteId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Deleting a DivingEvent deletes its Divers and, from them, their Dives and
                    // awards.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                        .WithMany("DiversDb")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // No delete behavior is given and the relationship is not marked required, so
                    // EF's default for this relationship applies instead of a database cascade.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.SubEvent", "SubEvent")
                        .WithMany()
                        .HasForeignKey("SubEventKey");

                    // Second link from Diver to Athletes, also without a cascade: deleting an
                    // athlete removes divers where they are AthleteId but does not cascade along
                    // this link.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Athlete", "SynchroAthlete")
                        .WithMany()
                        .HasForeignKey("SynchroAthleteId");

                    b.Navigation("Athlete");

                    b.Navigation("DivingEvent");

                    b.Navigation("SubEvent");

                    b.Navigation("SynchroAthlete");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
                {
                    // SetNull: deleting a Judge clears AsstRefereeId on every event that used it
                    // and keeps those events.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "AsstReferee")
                        .WithMany()
                        .HasForeignKey("AsstRefereeId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("EventsDb")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // One-to-one with the foreign key on DivingEvent, and cascading from the
                    // pattern side: deleting a JudgePattern deletes the event that uses it, then
                    // that event's Divers, SubEvents and panel Judges. Deleting an event leaves
                    // its pattern row in place.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithOne()
                        .HasForeignKey("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    // Same rule as the assistant referee: removing the judge nulls RefereeId
                    // instead of deleting the event.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Judge", "Referee")
                        .WithMany()
                        .HasForeignKey("RefereeId")
                        .OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("AsstReferee");

                    b.Navigation("DivingMeet");

                    b.Navigation("JudgePattern");

                    b.Navigation("Referee");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Judge", b =>
                {
                    // No navigation on Judge (the null), optional, but cascading: deleting an
                    // event deletes the judges whose DivingEventId matches it, while judges with a
                    // null DivingEventId are untouched.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", null)
                        .WithMany("PanelJudges")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgeNumberAndType", b =>
                {
                    // Deleting a JudgePattern deletes its JudgeNumberAndType rows as well as the
                    // event linked above.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.JudgePattern", "JudgePattern")
                        .WithMany("JudgeTypes")
                        .HasForeignKey("JudgePatternId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("JudgePattern");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgesAward", b =>
                {
                    // JudgesAwards are the bottom of the chain: DivingMeet to DivingEvent to Diver
                    // to Dive to award, each step required and cascading.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.Dive", "Dive")
                        .WithMany("AwardsDb")
                        .HasForeignKey("DiveId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("Dive");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.SubEvent", b =>
                {
                    // Deleting a DivingEvent deletes its SubEvents; Divers pointing at a removed
                    // subevent through SubEventKey are not cascaded by this relationship.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingEvent", "DivingEvent")
                        .WithMany("SubEvents")
                        .HasForeignKey("DivingEventId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("DivingEvent");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Team", b =>
                {
                    // With DivingEvent above, deleting one DivingMeet removes its Teams and
                    // events, then Athletes, Divers, Dives, awards, SubEvents and panel Judges;
                    // JudgePatterns stay because the key points from the event to the pattern.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Models.DivingMeet", "DivingMeet")
                        .WithMany("Teams")
                        .HasForeignKey("DivingMeetId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();

                    b.Navigation("DivingMeet");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.ScoreboardMapping", b =>
                {
                    // No navigation back from ScoreboardMapping; the required cascade means
                    // deleting a DivingSettings row removes its mappings.
                    b.HasOne("LanviTia.Gen7.Diving.Common.Settings.DivingSettings", null)
                        .WithMany("ScoreboardMappings")
                        .HasForeignKey("SwimmingSettingsId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired();
                });

            // Third pass: collection navigations on the principal side, named to match the
            // WithMany calls above so both ends describe the same relationship.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Dive", b =>
                {
                    b.Navigation("AwardsDb");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Diver", b =>
                {
                    b.Navigation("DivesDb");
                });

            // DivingEvent exposes three collections: DiversDb, PanelJudges and SubEvents, matching
            // the three relationships that point at it.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingEvent", b =>
                {
                    b.Navigation("DiversDb");

                    b.Navigation("PanelJudges");

                    b.Navigation("SubEvents");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.DivingMeet", b =>
                {
                    b.Navigation("EventsDb");

                    b.Navigation("Teams");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.JudgePattern", b =>
                {
                    b.Navigation("JudgeTypes");
                });

            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Models.Team", b =>
                {
                    b.Navigation("AthletesDb");
                });

            // The collection matching the ScoreboardMapping relationship, the only navigation on
            // the settings entity.
            modelBuilder.Entity("LanviTia.Gen7.Diving.Common.Settings.DivingSettings", b =>
                {
                    b.Navigation("ScoreboardMappings");
                });
#pragma warning restore 612, 618
        }
    }
}
