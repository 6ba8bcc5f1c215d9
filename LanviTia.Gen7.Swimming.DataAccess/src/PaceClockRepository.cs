/*
 * Binds the generic repository to a PaceClockContext stored in the Gen7PaceClock SQLite file under
 * the program data directory. It migrates that database on initialization, logging before and
 * after.
 */
using LanviTia.Gen7.Swimming.Common.Helpers;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Logging;

using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Swimming.DataAccess
{
    public class PaceClockRepository : GenericRepository<PaceClockContext>
    {
        private readonly ILogger<PaceClockRepository> _logger;

        public PaceClockRepository(ILogger<PaceClockRepository> logger)
        {
            _logger = logger;
            string databaseFilePath = Path.Combine(SwimmingConstants.ProgramDataDirectory, "Gen7PaceClock");

            // Because the context is always given a file path here, the in-memory database and
            // Reset do not apply to this repository.
            _entities = new PaceClockContext(databaseFilePath);
        }

        public override void Initialize()
        {
            _logger.LogInformation($"{nameof(PaceClockRepository)} Initializing");
            _entities.Database.Migrate();
            _entities.GetInfrastructure();
            _logger.LogInformation($"{nameof(PaceClockRepository)} Initialized");
        }

        public override async Task InitializeAsync(CancellationToken ct = default)
        {
            _logger.LogInformation($"{nameof(PaceClockRepository)} Initializing");
            // Creates the database file if needed and applies pending migrations. The token can
            // cancel the migration before later reads or writes run against it.
            await _entities.Database.MigrateAsync(ct);
            _entities.GetInfrastructure();
            _logger.LogInformation($"{nameof(PaceClockRepository)} Initialized");
        }
    }
}
