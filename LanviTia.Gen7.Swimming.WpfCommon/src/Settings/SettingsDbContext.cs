/*
 * An Entity Framework Core context with two tables, AskedQuestions and Settings, stored in SQLite.
 * Given a database name, it opens that file. Without one, it uses a private in-memory SQLite
 * database whose connection it opens once and keeps, because an in-memory SQLite database exists
 * only while its connection is open. OnModelCreating assigns column defaults for both entities.
 */
using LanviTia.Gen7.Swimming.WpfCommon.Models;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using System.Data.Common;

namespace LanviTia.Gen7.Swimming.WpfCommon.Settings
{
    public class SettingsDbContext : DbContext
    {
        private string _databaseName;
        /// <summary>
        /// Created on the first configuration when no database name is given, then reused if
        /// OnConfiguring runs again, so the same in-memory data stays reachable.
        /// </summary>
        private SqliteConnection? _inMemorySqlite = null;

        /// <summary>
        /// With no name set, OnConfiguring falls back to the in-memory database.
        /// </summary>
        public SettingsDbContext() {}
        /// <summary>
        /// The name is placed as the file name in the SQLite connection string. An empty or
        /// whitespace name behaves like the parameterless constructor.
        /// </summary>
        public SettingsDbContext(string databaseName) => _databaseName = databaseName;
        
        public DbSet<ClientAskedQuestions> AskedQuestions { get; set; }
        public DbSet<ClientSettings> Settings { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (!string.IsNullOrWhiteSpace(_databaseName))
            {
                optionsBuilder.UseSqlite("Filename=" + _databaseName);
            }
            else
            {
                if (_inMemorySqlite is null)
                {
                    _inMemorySqlite = new SqliteConnection("Data Source=:memory:");
                    // The connection is opened before it is handed to EF Core. EF Core leaves a
                    // connection it was given open, so the in-memory database lasts between
                    // queries instead of being discarded.
                    _inMemorySqlite.Open();
                }
                optionsBuilder.UseSqlite(_inMemorySqlite);
            }            
        }

        /// <summary>
        /// Defaults are set as database column defaults. EF Core leaves such a column out of an
        /// insert while the property still holds its type's default, so a new Settings row gets
        /// Theme Dark and Accent Blue, for example.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            //Set Defaults
            modelBuilder.Entity<ClientSettings>().Property(x => x.Accent).HasDefaultValue("Blue");
            modelBuilder.Entity<ClientSettings>().Property(x => x.AutoPrintOnReset).HasDefaultValue(false);
            modelBuilder.Entity<ClientSettings>().Property(x => x.Culture).HasDefaultValue("en");
            modelBuilder.Entity<ClientSettings>().Property(x => x.DisableClientMm).HasDefaultValue(false);
            modelBuilder.Entity<ClientSettings>().Property(x => x.EnableAnimations).HasDefaultValue(true);
            modelBuilder.Entity<ClientSettings>().Property(x => x.HideVersionInTitle).HasDefaultValue(false);
            modelBuilder.Entity<ClientSettings>().Property(x => x.LastCourseSelected).HasDefaultValue(0);
            // Enum defaults store the enum value itself, LaneMapping.Normal here and
            // PaperSizes.Letter below, as the column default.
            modelBuilder.Entity<ClientSettings>().Property(x => x.OnScreenLaneOrder).HasDefaultValue(Common.Enums.LaneMapping.Normal);
            modelBuilder.Entity<ClientSettings>().Property(x => x.PaperSize).HasDefaultValue(ReportingData.PaperSizes.Letter);
            modelBuilder.Entity<ClientSettings>().Property(x => x.SelectedPrinter).HasDefaultValue("default");
            modelBuilder.Entity<ClientSettings>().Property(x => x.Server).HasDefaultValue("auto");
            modelBuilder.Entity<ClientSettings>().Property(x => x.ShowLengthsCompleted).HasDefaultValue(true);
            modelBuilder.Entity<ClientSettings>().Property(x => x.ShowPrintPreview).HasDefaultValue(true);
            modelBuilder.Entity<ClientSettings>().Property(x => x.ShowStartReaction).HasDefaultValue(true);
            modelBuilder.Entity<ClientSettings>().Property(x => x.Theme).HasDefaultValue("Dark");
            modelBuilder.Entity<ClientSettings>().Property(x => x.EnableMeetMgmtExport).HasDefaultValue(false);

            // First-run answers such as accepting the EULA or privacy policy default to false,
            // while each HideWhatsNew flag defaults to true.
            modelBuilder.Entity<ClientAskedQuestions>().Property(x => x.AcceptedEula).HasDefaultValue(false);
            modelBuilder.Entity<ClientAskedQuestions>().Property(x => x.AcceptedPrivacyPolicy).HasDefaultValue(false);
            modelBuilder.Entity<ClientAskedQuestions>().Property(x => x.AutoConnectTimer).HasDefaultValue(false);
            modelBuilder.Entity<ClientAskedQuestions>().Property(x => x.HideWhatsNew_1_2_0).HasDefaultValue(true);
            modelBuilder.Entity<ClientAskedQuestions>().Property(x => x.HideWhatsNew_1_3_0).HasDefaultValue(true);
            modelBuilder.Entity<ClientAskedQuestions>().Property(x => x.HideWhatsNew_1_4_0).HasDefaultValue(true);
            modelBuilder.Entity<ClientAskedQuestions>().Property(x => x.HideWhatsNew_1_6_0).HasDefaultValue(true);
            modelBuilder.Entity<ClientAskedQuestions>().Property(x => x.LaunchDiving).HasDefaultValue(false);
            modelBuilder.Entity<ClientAskedQuestions>().Property(x => x.PurchaseDiving).HasDefaultValue(false);
            modelBuilder.Entity<ClientAskedQuestions>().Property(x => x.SignupForUpdate).HasDefaultValue(false);
            modelBuilder.Entity<ClientAskedQuestions>().Property(x => x.HideInternetConnectionWarning).HasDefaultValue(false);
        }
    }
}
