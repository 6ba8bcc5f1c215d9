/*
 * Defines the SQLite-backed EF Core context for meet results, their lines and team scores. Given a
 * path, it opens that file with a .db suffix and split queries. Without a path, it reuses one
 * in-memory SQLite connection held in a static field, so data persists across context instances
 * while that connection stays open.
 */
using LanviTia.Gen7.Swimming.Common.DatabaseModels;
using LanviTia.Gen7.Swimming.Common.Helpers;

using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;


namespace LanviTia.Gen7.Swimming.DataAccess
{
    public class MeetManagementContext : DbContext
    {
        // Keep at static scope to preserve reference to DB (using a MemoryDB, thus no file is created)
        // Otherwise, Garbage Collection will remove it
        private static SqliteConnection? _inMemorySqlite;
        /// <summary>
        /// Holds the base path without an extension, because OnConfiguring appends .db. A null or
        /// whitespace value selects the shared in-memory database instead.
        /// </summary>
        private readonly string? _databaseFilePath;

        public MeetManagementContext()
        {

        }

        public MeetManagementContext(string databaseFilePath)
        {
            _databaseFilePath = databaseFilePath;
        }
        public DbSet<MeetManagementApiResult> Results { get; set; }
        public DbSet<MeetManagementApiTeamScore> TeamScores { get; set; }


        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!string.IsNullOrWhiteSpace(_databaseFilePath))
            {
                // Split queries load each included collection with its own SQL statement rather
                // than one large joined query.
                optionsBuilder.UseSqlite($"Filename={_databaseFilePath}.db", o => o.UseQuerySplittingBehavior(QuerySplittingBehavior.SplitQuery));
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
            modelBuilder.Entity<MeetManagementApiResult>().ToTable("Results");
            // Result lines have no DbSet here; they are mapped to the ResultLines table and
            // reached through a result's Lines navigation.
            modelBuilder.Entity<MeetManagementApiResultLine>().ToTable("ResultLines");
            modelBuilder.Entity<MeetManagementApiTeamScore>().ToTable("TeamScores");

            // Deleting a result also deletes its lines.
            modelBuilder.Entity<MeetManagementApiResult>()
                .HasMany(r => r.Lines)
                .WithOne(p => p.Result)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
