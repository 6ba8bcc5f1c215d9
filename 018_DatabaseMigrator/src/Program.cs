using DatabaseMigrator.Diving;
using System;
using System.Threading.Tasks;

namespace DatabaseMigrator
{
    class Program
    {
        /// <summary>
        /// The legacy path is a full connection string with a DataSource key, while the new one is
        /// a bare file path; the two are passed to different methods, so keep each form as it is.
        /// </summary>
        private const string DivingDbPath = "DataSource=C:\\ProgramData\\LanviTia\\Gen7.Diving\\Diving.db;";
        private const string DivingEfCore2DbPath = "C:\\ProgramData\\LanviTia\\Gen7.Diving\\DivingEfCore2.db;";

        static async Task Main(string[] args)
        {
            // Only meets are migrated; settings and scoreboard mappings in the legacy database are
            // not touched here.
            await MigrateMeets();
        }

        private static async Task MigrateMeets()
        {
            Console.WriteLine($"{DateTime.Now:O}: Loading Diving.db DivingMeets to memory");
            var divingMeets = MigrationService.LoadDivingMeetDataModel(DivingDbPath);

            Console.WriteLine($"{DateTime.Now:O}: Mapping to efcore2 DivingMeet");
            var divingMeetsEfCore2 = MigrationService.MapToDivingMeets(divingMeets);

            Console.WriteLine($"{DateTime.Now:O}: Saving DivingMeet to efcore2");
            MigrationService.AddDivingMeetsToEfCore2Db(divingMeetsEfCore2, DivingEfCore2DbPath);

            Console.WriteLine($"{DateTime.Now:O}: Done");
            // Waits for Enter so the timestamped log stays visible before the console closes.
            Console.ReadLine();
        }
    }
}
