/*
 * Opens the swimming database file in the program data folder and, on Initialize or
 * InitializeAsync, first migrates its schema and then makes sure the settings row with Id 1
 * exists. Both initializers follow the same order; the migration must come first, because on a new
 * file the settings table does not exist until it has run.
 */
using LanviTia.Gen7.Swimming.Common.Helpers;
using LanviTia.Gen7.Swimming.Common.Settings;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Logging;

using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Swimming.DataAccess
{
    /// <summary>
    /// The swimming database. Callers read the global settings as the one SwimmingSettings row
    /// with Id 1, so initializing makes sure that row exists, filled from
    /// SwimmingConstants.GetDefaultSettings() on a new database.
    /// </summary>
    public class SwimmingRepository : GenericRepository<SwimmingContext>
    {
        private const int SwimmingSettingsId = 1;

        private readonly ILogger<SwimmingRepository> _logger;

        public SwimmingRepository(ILogger<SwimmingRepository> logger)
        {
            _logger = logger;
            // Creating the context does not migrate anything, so Initialize or InitializeAsync has
            // to run before the tables are used.
            string databaseFilePath = Path.Combine(SwimmingConstants.ProgramDataDirectory, SwimmingConstants.SwimmingDbName);

            _entities = new SwimmingContext(databaseFilePath);
        }

        public override void Initialize()
        {
            _logger.LogInformation($"{nameof(SwimmingRepository)} Initializing");
            _entities.Database.Migrate();
            _entities.GetInfrastructure();

            // Only a missing row is added. An existing row with Id 1 keeps its values, so running
            // Initialize again changes nothing.
            if (!Any<SwimmingSettings>(s => s.Id == SwimmingSettingsId))
            {
                Add(CreateDefaultSettings());
            }

            _logger.LogInformation($"{nameof(SwimmingRepository)} Initialized");
        }

        public override async Task InitializeAsync(CancellationToken ct = default)
        {
            _logger.LogInformation($"{nameof(SwimmingRepository)} Initializing");
            await _entities.Database.MigrateAsync(ct);
            _entities.GetInfrastructure();

            if (!await _entities.SwimmingSettings.AnyAsync(s => s.Id == SwimmingSettingsId, ct))
            {
                await AddAsync(CreateDefaultSettings());
            }

            _logger.LogInformation($"{nameof(SwimmingRepository)} Initialized");
        }

        private SwimmingSettings CreateDefaultSettings()
        {
            _logger.LogInformation($"{nameof(SwimmingRepository)} adding the default settings");
            var settings = SwimmingConstants.GetDefaultSettings();
            // The Id is set to 1 whatever GetDefaultSettings returns, so the check above finds
            // this row on the next start.
            settings.Id = SwimmingSettingsId;

            return settings;
        }
    }
}
