using System.IO;
using LanviTia.Gen7.Swimming.Common.Helpers;
using Microsoft.EntityFrameworkCore;

namespace LanviTia.Gen7.Swimming.WpfCommon.Settings
{
    /// <summary>
    /// The one settings database of the client, shared by ClientSettings and ClientAskedQuestions:
    /// ClientSettings.db in the program data directory, migrated on first use. Before the program
    /// data directory is set (no base directory), the settings live in memory only.
    /// </summary>
    internal static class ClientSettingsStore
    {
        public const string DatabaseFileName = "ClientSettings.db";

        private static SettingsDbContext? _context;

        /// <summary>
        /// Guards the shared context; EF contexts are not thread safe.
        /// </summary>
        public static object SyncRoot { get; } = new();

        public static SettingsDbContext Context
        {
            get
            {
                lock (SyncRoot)
                {
                    if (_context == null)
                    {
                        var context = CreateContext();
                        context.Database.Migrate();
                        _context = context;
                    }

                    return _context;
                }
            }
        }

        public static void Save()
        {
            lock (SyncRoot)
            {
                Context.SaveChanges();
            }
        }

        private static SettingsDbContext CreateContext()
        {
            if (string.IsNullOrWhiteSpace(SwimmingConstants.BaseDirectory))
            {
                return new SettingsDbContext();
            }

            Directory.CreateDirectory(SwimmingConstants.ProgramDataDirectory);
            return new SettingsDbContext(Path.Combine(SwimmingConstants.ProgramDataDirectory, DatabaseFileName));
        }
    }
}
