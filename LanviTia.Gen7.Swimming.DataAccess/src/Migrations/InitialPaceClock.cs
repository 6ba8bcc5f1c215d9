/*
 * Defines the first Entity Framework Core migration for the pace clock database: three tables,
 * Workouts, Groups and Sets, form a parent-child chain. Up creates them parent first, adds
 * cascading foreign keys from each child to its parent, then indexes the foreign key columns. Down
 * drops the tables in reverse order so no remaining table still refers to a dropped one.
 * BuildTargetModel restates the same shape as a model built from entity type names, and its
 * properties, keys and relationships must stay in step with the columns and constraints that Up
 * creates.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using LanviTia.Gen7.Swimming.DataAccess;
using System;

namespace LanviTia.Gen7.Swimming.DataAccess.Migrations
{
    /// <summary>
    /// Binds this migration to PaceClockContext, so it is listed and applied only for that context,
    /// and the Migration attribute gives the identifier that orders it among migrations and is
    /// recorded once it is applied.
    /// </summary>
    [DbContext(typeof(PaceClockContext))]
    [Migration("20180417163115_InitialPaceClock")]
    public class InitialPaceClock : Migration
    {
        /// <summary>
        /// Reverts Up by removing all three tables, child tables first; the indexes made in Up
        /// belong to their tables and go away with them, so they are not dropped separately.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            
            // Sets is dropped first because its foreign key points at Groups; dropping Groups
            // while Sets still references it could fail where foreign keys are enforced.
            migrationBuilder.DropTable(
                                       schema: null,
                                       name: "Sets");
            
            // Groups goes next, after Sets no longer references it and before Workouts, which
            // Groups itself references through WorkoutId.
            migrationBuilder.DropTable(
                                       schema: null,
                                       name: "Groups");
            
            // Workouts is the root of the chain and is referenced by nothing left at this point,
            // so it can be dropped last.
            migrationBuilder.DropTable(
                                       schema: null,
                                       name: "Workouts");
            
        }
        
        /// <summary>
        /// Builds the schema from the root down: Workouts, then Groups referencing Workouts, then
        /// Sets referencing Groups, and finally the two foreign key indexes. This order matters
        /// because each foreign key names a table that must already exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            
            // Workouts has an auto-incremented integer key and two nullable columns, so a workout
            // row can be saved with neither a description nor a date.
            migrationBuilder.CreateTable(
                                         columns: table => new
                                                           {
                                                               Id = table.Column<int>(nullable: false)
                                                                   .Annotation("Sqlite:Autoincrement", true),
                                                               Description = table.Column<string>(nullable: true),
                                                               WorkoutDate = table.Column<DateTime>(nullable: true)
                                                           },
                                         schema: null,
                                         name: "Workouts",
                                         constraints: table =>
                                                      {
                                                          // The primary key on Id is the column that
                                                          // Groups.WorkoutId points to through the foreign key
                                                          // created below.
                                                          table.PrimaryKey("PK_Workouts",
                                                                           x => x.Id);
                                                          
                                                          }
                                         );
            
            // Groups rows belong to one workout each; WorkoutId is non-nullable, so every group
            // must name an existing workout, while the lane numbers are kept as a single nullable
            // string column.
            migrationBuilder.CreateTable(
                                         columns: table => new
                                                           {
                                                               Id = table.Column<int>(nullable: false)
                                                                   .Annotation("Sqlite:Autoincrement", true),
                                                               Description = table.Column<string>(nullable: true),
                                                               LaneNumbersString = table.Column<string>(nullable: true),
                                                               WorkoutId = table.Column<int>(nullable: false)
                                                           },
                                         schema: null,
                                         name: "Groups",
                                         constraints: table =>
                                                      {
                                                          // Id here is the target of
                                                          // Sets.PaceClockWorkoutGroupId.
                                                          table.PrimaryKey("PK_Groups",
                                                                           x => x.Id);
                                                          
                                                                           // Cascade means deleting a workout deletes all of
                                                                           // its groups in the database, and through the Sets
                                                                           // foreign key below, every set in those groups too;
                                                                           // for example, removing one workout with two groups
                                                                           // of three sets each removes eight rows.
                                                                           table.ForeignKey("FK_Groups_Workouts_WorkoutId",
                                                                                            x => x.WorkoutId,
                                                                                            "Workouts",
                                                                                            "Id",
                                                                                            onDelete: ReferentialAction.Cascade);
                                                          }
                                         );
            
            // Sets holds the per-set values: both counts and both direction columns are required,
            // RepCount is a 16-bit short so it only holds values from -32768 to 32767, and the two
            // tick columns are nullable 64-bit integers, so a set may leave either time unset.
            migrationBuilder.CreateTable(
                                         columns: table => new
                                                           {
                                                               Id = table.Column<int>(nullable: false)
                                                                   .Annotation("Sqlite:Autoincrement", true),
                                                               Description = table.Column<string>(nullable: true),
                                                               IsRestSet = table.Column<bool>(nullable: false),
                                                               PaceClockWorkoutGroupId = table.Column<int>(nullable: false),
                                                               ProgTimeTicks = table.Column<long>(nullable: true),
                                                               RepCount = table.Column<short>(nullable: false),
                                                               RepCountDirection = table.Column<int>(nullable: false),
                                                               SetTimeTicks = table.Column<long>(nullable: true),
                                                               TimeCountDirection = table.Column<int>(nullable: false)
                                                           },
                                         schema: null,
                                         name: "Sets",
                                         constraints: table =>
                                                      {
                                                          // The auto-incremented Id is the key of each set; no
                                                          // other table in this migration refers to it.
                                                          table.PrimaryKey("PK_Sets",
                                                                           x => x.Id);
                                                          
                                                                           // A set cannot exist without its group:
                                                                           // PaceClockWorkoutGroupId is required, and deleting
                                                                           // the group deletes its sets.
                                                                           table.ForeignKey("FK_Sets_Groups_PaceClockWorkoutGroupId",
                                                                                            x => x.PaceClockWorkoutGroupId,
                                                                                            "Groups",
                                                                                            "Id",
                                                                                            onDelete: ReferentialAction.Cascade);
                                                          }
                                         );
            
            // Indexes the foreign key column of Sets so finding a group's sets, and cascading a
            // group delete to them, does not have to scan the whole table.
            migrationBuilder.CreateIndex(
                                         schema: null,
                                         name: "IX_Sets_PaceClockWorkoutGroupId",
                                         table: "Sets",
                                         column: "PaceClockWorkoutGroupId");
            
            // Indexes Groups.WorkoutId for the same reason, covering lookups and cascade deletes
            // from Workouts.
            migrationBuilder.CreateIndex(
                                         schema: null,
                                         name: "IX_Groups_WorkoutId",
                                         table: "Groups",
                                         column: "WorkoutId");
            
        }
        
        /// <summary>
        /// Describes the entity model as it stands once this migration is applied, using entity
        /// type names as strings rather than CLR types; the migrations tooling reads this model, so
        /// it has to agree with what Up creates.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            // Records the Entity Framework Core product version string that this model description
            // was built against.
            modelBuilder.HasAnnotation("ProductVersion", "1.1.2");
            
            // The set entity is declared here with its scalar properties, key, index and table
            // mapping; its relationship to groups is added in a second call further down on the
            // same entity name, and the two calls are merged into one entity.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.PaceClockSet",  b =>
                                                                                                   {
                                                                                                       // ValueGeneratedOnAdd matches the auto-increment
                                                                                                       // annotation on the Sets Id column, so the database
                                                                                                       // supplies the key when a set is inserted.
                                                                                                       b.Property<int>("Id")
                                                                                                           .ValueGeneratedOnAdd();
                                                                                                       
                                                                                                       b.Property<string>("Description");
                                                                                                       
                                                                                                       b.Property<bool>("IsRestSet");
                                                                                                       
                                                                                                       b.Property<int>("PaceClockWorkoutGroupId");
                                                                                                       
                                                                                                       // The nullable long type here matches the nullable
                                                                                                       // ProgTimeTicks column in Up.
                                                                                                       b.Property<long?>("ProgTimeTicks");
                                                                                                       
                                                                                                       // Declared as short to match the 16-bit RepCount
                                                                                                       // column.
                                                                                                       b.Property<short>("RepCount");
                                                                                                       
                                                                                                       b.Property<int>("RepCountDirection");
                                                                                                       
                                                                                                       // Nullable like ProgTimeTicks, matching the nullable
                                                                                                       // SetTimeTicks column.
                                                                                                       b.Property<long?>("SetTimeTicks");
                                                                                                       
                                                                                                       b.Property<int>("TimeCountDirection");
                                                                                                       
                                                                                                       b.HasKey("Id");
                                                                                                       
                                                                                                       // Matches the IX_Sets_PaceClockWorkoutGroupId index
                                                                                                       // created in Up.
                                                                                                       b.HasIndex("PaceClockWorkoutGroupId");
                                                                                                       
                                                                                                       // Maps the entity to the Sets table name used in Up
                                                                                                       // and Down.
                                                                                                       b.ToTable("Sets");
                                                                                                       }
            );
            
            // The workout entity has no outgoing relationship; it is only the target of the groups
            // relationship configured below.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.PaceClockWorkout",  b =>
                                                                                                       {
                                                                                                           // Matches the auto-increment annotation on
                                                                                                           // Workouts.Id.
                                                                                                           b.Property<int>("Id")
                                                                                                               .ValueGeneratedOnAdd();
                                                                                                           
                                                                                                           b.Property<string>("Description");
                                                                                                           
                                                                                                           // Nullable DateTime, matching the nullable
                                                                                                           // WorkoutDate column, so a workout may have no date.
                                                                                                           b.Property<DateTime?>("WorkoutDate");
                                                                                                           
                                                                                                           b.HasKey("Id");
                                                                                                           
                                                                                                           // Maps to the Workouts table created first in Up.
                                                                                                           b.ToTable("Workouts");
                                                                                                           }
            );
            
            // The group entity carries the WorkoutId foreign key and is also the principal for
            // sets, which places it in the middle of the chain.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.PaceClockWorkoutGroup",  b =>
                                                                                                           {
                                                                                                               b.Property<int>("Id")
                                                                                                                   .ValueGeneratedOnAdd();
                                                                                                               
                                                                                                               b.Property<string>("Description");
                                                                                                               
                                                                                                               // LaneNumbersString stays a plain string property
                                                                                                               // here, matching its nullable text column.
                                                                                                               b.Property<string>("LaneNumbersString");
                                                                                                               
                                                                                                               // A non-nullable int, so the relationship to a
                                                                                                               // workout configured below is required.
                                                                                                               b.Property<int>("WorkoutId");
                                                                                                               
                                                                                                               b.HasKey("Id");
                                                                                                               
                                                                                                               // Matches the IX_Groups_WorkoutId index created in
                                                                                                               // Up.
                                                                                                               b.HasIndex("WorkoutId");
                                                                                                               
                                                                                                               // Maps to the Groups table, which Up creates between
                                                                                                               // Workouts and Sets.
                                                                                                               b.ToTable("Groups");
                                                                                                               }
            );
            
            // Second configuration of the set entity that adds only its relationship, after all
            // three entity types have been declared above.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.PaceClockSet",  b =>
                                                                                                   {
                                                                                                       // Each set has one WorkoutGroup navigation, and each
                                                                                                       // group has a Sets collection; the join uses
                                                                                                       // PaceClockWorkoutGroupId, and cascade delete here
                                                                                                       // matches the ReferentialAction.Cascade on
                                                                                                       // FK_Sets_Groups_PaceClockWorkoutGroupId.
                                                                                                       b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.PaceClockWorkoutGroup",
                                                                                                                "WorkoutGroup")
                                                                                                           .WithMany("Sets")
                                                                                                           .HasForeignKey("PaceClockWorkoutGroupId")
                                                                                                           .OnDelete(DeleteBehavior.Cascade);
                                                                                                       }
            );
            
            // Second configuration of the group entity that adds its link to workouts, mirroring
            // the earlier set relationship one level up.
            modelBuilder.Entity("LanviTia.Gen7.Swimming.Common.DatabaseModels.PaceClockWorkoutGroup",  b =>
                                                                                                           {
                                                                                                               // Each group has one Workout navigation, and each
                                                                                                               // workout has a Groups collection keyed on
                                                                                                               // WorkoutId; cascade delete matches
                                                                                                               // FK_Groups_Workouts_WorkoutId, so removing a
                                                                                                               // workout removes its groups and, through them,
                                                                                                               // their sets.
                                                                                                               b.HasOne("LanviTia.Gen7.Swimming.Common.DatabaseModels.PaceClockWorkout",
                                                                                                                        "Workout")
                                                                                                                   .WithMany("Groups")
                                                                                                                   .HasForeignKey("WorkoutId")
                                                                                                                   .OnDelete(DeleteBehavior.Cascade);
                                                                                                               }
            );
            
        }
        
    }
}
