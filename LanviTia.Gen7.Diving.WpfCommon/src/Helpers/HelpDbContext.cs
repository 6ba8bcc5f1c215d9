/*
 * Entity Framework Core context for help entries held in an in-memory SQLite database. The
 * connection is opened once per context and kept, since an in-memory database lasts only while its
 * connection stays open.
 */
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace LanviTia.Gen7.Diving.WpfCommon.Helpers;

public class HelpDbContext : DbContext
{
    private SqliteConnection? _inMemorySqlite;
    
    public DbSet<Models.HelpDbEntry> HelpEntries { get; set; }

    protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
    {
        if (_inMemorySqlite == null)
        {
            _inMemorySqlite = new SqliteConnection("Data Source=:memory:");
            _inMemorySqlite.Open();
        }
        optionsBuilder.UseSqlite(_inMemorySqlite);
    }
}
