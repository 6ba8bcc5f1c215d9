using LanviTia.Gen7.Swimming.WpfCommon.Models;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;

namespace LanviTia.Gen7.Swimming.WpfCommon.Helpers
{
    /// <summary>
    /// The searchable help index: an in-memory SQLite database built at start-up from the help
    /// entries of the views (MainViewModelBase) and searched by HelpSearchViewModel. Its table comes
    /// from the HelpDb migrations.
    /// </summary>
    public class HelpDbContext : DbContext
    {
        /// <summary>
        /// An in-memory SQLite database exists only while its connection stays open, so one
        /// connection is opened on first use and kept.
        /// </summary>
        private SqliteConnection? _inMemorySqlite;

        public DbSet<HelpDbEntry> HelpEntries { get; set; }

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
}
