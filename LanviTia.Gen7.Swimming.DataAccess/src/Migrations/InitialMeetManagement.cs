/*
 * Sets up the SQLite tables for data received from the meet management program: event results, the
 * result lines under each result, and team scores. Up creates Results before ResultLines because
 * the lines' foreign key refers to it, then indexes that key; Down drops the tables again.
 * BuildTargetModel describes the same three entities and their one relationship, so its column
 * types and nullability mirror the tables Up creates. Event and heat numbers, ranks, times and
 * scores are TEXT; session ids, rounds, types and score formats are INTEGER.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Swimming.DataAccess;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations
{
    /// <summary>
    /// The first migration of MeetManagementContext, so that Database.Migrate() creates its tables.
    /// It was built from the context's model with EF Core 8.0.8.
    /// </summary>
    [DbContext(typeof(MeetManagementContext))]
    [Migration("20261213153335_InitialMeetManagement")]
    public class InitialMeetManagement : Migration
    {
        /// <summary>
        /// Creates Results, TeamScores and ResultLines. Deleting a result deletes its lines.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Id is an autoincrement INTEGER key, so SQLite assigns it on insert and does not
            // reuse the id of a deleted row. Round, SessionId and Type are NOT NULL, so an entity
            // that leaves them unset stores 0.
            migrationBuilder.CreateTable(
                name: "Results",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EventName = table.Column<string>(type: "TEXT", nullable: true),
                    EventNumber = table.Column<string>(type: "TEXT", nullable: true),
                    HeatNumber = table.Column<string>(type: "TEXT", nullable: true),
                    Round = table.Column<int>(type: "INTEGER", nullable: false),
                    SessionId = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The name PK_Results is how a later migration would refer to this key to drop
                    // or change it.
                    table.PrimaryKey("PK_Results", x => x.Id);
                });

            // TeamScores has no foreign key, so deleting a result leaves team scores in place.
            // Rank and TeamScore are TEXT, so ordering them in SQL compares characters: rank "10"
            // sorts before "2".
            migrationBuilder.CreateTable(
                name: "TeamScores",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EventNumber = table.Column<string>(type: "TEXT", nullable: true),
                    EventTitle = table.Column<string>(type: "TEXT", nullable: true),
                    HeatNumber = table.Column<string>(type: "TEXT", nullable: true),
                    Rank = table.Column<string>(type: "TEXT", nullable: true),
                    SessionId = table.Column<int>(type: "INTEGER", nullable: false),
                    TeamAbbreviation = table.Column<string>(type: "TEXT", nullable: true),
                    TeamName = table.Column<string>(type: "TEXT", nullable: true),
                    TeamScore = table.Column<string>(type: "TEXT", nullable: true),
                    TeamScoreFormat = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_TeamScores", x => x.Id);
                });

            // ResultId is nullable, so a line can be stored without a result; only lines that
            // carry a ResultId are removed along with their result.
            migrationBuilder.CreateTable(
                name: "ResultLines",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Age = table.Column<string>(type: "TEXT", nullable: true),
                    FirstName = table.Column<string>(type: "TEXT", nullable: true),
                    LastName = table.Column<string>(type: "TEXT", nullable: true),
                    Rank = table.Column<string>(type: "TEXT", nullable: true),
                    ResultId = table.Column<int>(type: "INTEGER", nullable: true),
                    TeamName = table.Column<string>(type: "TEXT", nullable: true),
                    Time = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ResultLines", x => x.Id);
                    // SQLite checks this key, and applies its cascade, only while foreign key
                    // enforcement is on for the connection.
                    table.ForeignKey(
                        name: "FK_ResultLines_Results_ResultId",
                        column: x => x.ResultId,
                        principalTable: "Results",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The index lets reads of a result's lines, and the cascade delete, find rows by
            // ResultId without scanning the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_ResultLines_ResultId",
                table: "ResultLines",
                column: "ResultId");
        }

        /// <summary>
        /// Drops child-first, the reverse of Up.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // ResultLines goes first because its key refers to Results; once it is gone, dropping
            // Results neither fails on nor cascades into child rows.
            migrationBuilder.DropTable(
                name: "ResultLines");

            // TeamScores refers to no other table, so its place in the drop order does not matter.
            migrationBuilder.DropTable(
                name: "TeamScores");

            migrationBuilder.DropTable(
                name: "Results");
        }

        /// <summary>
        /// The model as it stands after this migration.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "8.0.8");

            // Entities are named by full type-name strings rather than typeof, so this recorded
            // model keeps describing the tables as created even if the classes change later.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.MeetManagementApiResult", b =>
                {
                    // ValueGeneratedOnAdd matches the autoincrement column: EF leaves Id for the
                    // database to fill and reads it back after the insert.
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("EventName")
                        .HasColumnType("TEXT");

                    b.Property<string>("EventNumber")
                        .HasColumnType("TEXT");

                    b.Property<string>("HeatNumber")
                        .HasColumnType("TEXT");

                    b.Property<int>("Round")
                        .HasColumnType("INTEGER");

                    b.Property<int>("SessionId")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    // A null schema keeps the default, since SQLite has no schemas.
                    b.ToTable("Results", (string)null);
                });

            // This block holds only the line's columns. Its relationship to Results is set in a
            // second block for the same type further down.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.MeetManagementApiResultLine", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("Age")
                        .HasColumnType("TEXT");

                    b.Property<string>("FirstName")
                        .HasColumnType("TEXT");

                    b.Property<string>("LastName")
                        .HasColumnType("TEXT");

                    b.Property<string>("Rank")
                        .HasColumnType("TEXT");

                    // A nullable int here matches the nullable ResultId column created in Up.
                    b.Property<int?>("ResultId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TeamName")
                        .HasColumnType("TEXT");

                    b.Property<string>("Time")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // This index matches IX_ResultLines_ResultId created in Up.
                    b.HasIndex("ResultId");

                    b.ToTable("ResultLines", (string)null);
                });

            // Team scores are mapped on their own, with no navigation to results.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.MeetManagementApiTeamScore", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("INTEGER");

                    b.Property<string>("EventNumber")
                        .HasColumnType("TEXT");

                    b.Property<string>("EventTitle")
                        .HasColumnType("TEXT");

                    b.Property<string>("HeatNumber")
                        .HasColumnType("TEXT");

                    b.Property<string>("Rank")
                        .HasColumnType("TEXT");

                    b.Property<int>("SessionId")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TeamAbbreviation")
                        .HasColumnType("TEXT");

                    b.Property<string>("TeamName")
                        .HasColumnType("TEXT");

                    b.Property<string>("TeamScore")
                        .HasColumnType("TEXT");

                    b.Property<int>("TeamScoreFormat")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("TeamScores", (string)null);
                });

            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.MeetManagementApiResultLine", b =>
                {
                    // Each line points to one Result through ResultId, and a result lists its
                    // lines in Lines. The cascade here matches the rule on the
                    // FK_ResultLines_Results_ResultId constraint.
                    b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.MeetManagementApiResult", "Result")
                        .WithMany("Lines")
                        .HasForeignKey("ResultId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Naming the navigation lets EF fill Result on a line when the line and its
                    // result are loaded together.
                    b.Navigation("Result");
                });

            // The result side only declares its Lines collection; the key and the cascade were set
            // from the line side above.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.MeetManagementApiResult", b =>
                {
                    b.Navigation("Lines");
                });
#pragma warning restore 612, 618
        }
    }
}
