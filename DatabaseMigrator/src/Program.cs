using DatabaseMigrator.Diving;
using System;
using System.Threading.Tasks;

namespace DatabaseMigrator
{
    class Program
    {
        /// <summary>
        /// Both are connection strings with a data source key; the files default to the program
        /// data folder and can be given as arguments.
        /// </summary>
        private static string DivingDbPath = "DataSource=C:\\ProgramData\\LanviTia\\Gen7.Diving\\Diving.db;";
        private static string DivingEfCore2DbPath = "Data Source=C:\\ProgramData\\LanviTia\\Gen7.Diving\\DivingEfCore2.db;";

        static async Task Main(string[] args)
        {
            // Optional arguments: the legacy Diving.db file, then the new DivingEfCore2.db file.
            if (args.Length > 0) DivingDbPath = $"DataSource={args[0]};";
            if (args.Length > 1) DivingEfCore2DbPath = $"Data Source={args[1]};";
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
