/*
 * Defines the SQLite-backed EF Core context for pace clock workouts, their groups and their sets.
 * It picks between a named database file and a shared static in-memory connection in the same way
 * as the meet management context. Reset can discard that in-memory database. Model building first
 * drops properties marked for exclusion, then links workouts to groups and groups to sets with
 * required keys and cascading deletes. It also stores the two set time values as integers.
 */
using LanviTia.CommonData.Attributes;
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Helpers;

using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

using System.ComponentModel.DataAnnotations;

namespace LanviTia.Gen7.Swimming.DataAccess
{
    public class PaceClockContext : DbContext
    {
        // Keep at static scope to preserve reference to DB (using a MemoryDB, thus no file is created)
        // Otherwise, Garbage Collection will remove it
        private static SqliteConnection? _inMemorySqlite;
        /// <summary>
        /// Holds the base file name without an extension, since .db is appended when configuring. A
        /// null or whitespace value selects the in-memory database.
        /// </summary>
        private readonly string? _databaseName;

        public PaceClockContext()
        {

        }

        public PaceClockContext(string databaseName)
        {
            _databaseName = databaseName;
        }
        public DbSet<PaceClockWorkoutGroup> Groups { get; set; }
        public DbSet<PaceClockSet> Sets { get; set; }
        public DbSet<PaceClockWorkout> Workouts { get; set; }


        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!string.IsNullOrWhiteSpace(_databaseName))
            {
                optionsBuilder.UseSqlite($"Filename={_databaseName}.db", o => o.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery));
            }
            else
            {
                if (_inMemorySqlite == null)
                {
                    _inMemorySqlite = new SqliteConnection($"Data Source=:memory:");
                    _inMemorySqlite.Open();
                }
                optionsBuilder.UseSqlite(_inMemorySqlite);
            }
        }



        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Reflects over each of the three entity types. Any property carrying
            // EntityExclusionAttribute, including one declared on an inherited property, is
            // ignored, so no column is mapped for it.
            foreach (var type in new[]
                     {
                         typeof(PaceClockSet),
                         typeof(PaceClockWorkoutGroup),
                         typeof(PaceClockWorkout)
                     })
            {
                foreach (var prop in type.GetProperties())
                {
                    foreach (var attr in prop.GetCustomAttributes(inherit: true))
                    {
                        if (attr is EntityExclusionAttribute)
                        {
                            modelBuilder.Entity(type).Ignore(prop.Name);
                        }
                    }
                }
            }

            // Each group must belong to a workout through WorkoutId, and deleting a workout
            // deletes its groups.
            modelBuilder.Entity<PaceClockWorkout>()
                .HasMany(w => w.Groups)
                .WithOne(g => g.Workout)
                .IsRequired()
                .HasForeignKey(l => l.WorkoutId)
                .OnDelete(DeleteBehavior.Cascade);

            // Each set must belong to a group through PaceClockWorkoutGroupId, so deleting a
            // workout removes its groups and, in turn, their sets.
            modelBuilder.Entity<PaceClockWorkoutGroup>()
                .HasMany(l => l.Sets)
                .WithOne(s => s.WorkoutGroup)
                .IsRequired()
                .HasForeignKey(s => s.PaceClockWorkoutGroupId)
                .OnDelete(DeleteBehavior.Cascade);

            // Both time properties are converted to 64-bit integers and stored in columns whose
            // names differ from the property names.
            modelBuilder.Entity<PaceClockSet>()
                .Property(l => l.SetTime)
                .HasColumnName("SetTimeTicks")
                .HasConversion<long>();

            modelBuilder.Entity<PaceClockSet>()
                .Property(l => l.ProgTime)
                .HasColumnName("ProgTimeTicks")
                .HasConversion<long>();
        }

        /// <summary>
        /// Closing the connection discards the in-memory database. Clearing the field makes the
        /// next context created without a name open a new, empty one in OnConfiguring.
        /// </summary>
        public static void Reset()
        {
            _inMemorySqlite.Close();
            _inMemorySqlite = null;
        }
    }
}
