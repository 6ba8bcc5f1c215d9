/*
 * Binds the generic repository to a MeetManagementContext stored in the Gen7MeetManagement SQLite
 * file under the program data directory. It applies pending EF Core migrations when initialized.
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
    public class MeetManagementRepository : GenericRepository<MeetManagementContext>
    {
        private readonly ILogger<MeetManagementContext> _logger;
        public MeetManagementRepository(ILogger<MeetManagementContext> logger)
        {
            _logger = logger;
            string databaseFilePath = Path.Combine(SwimmingConstants.ProgramDataDirectory, "Gen7MeetManagement");


            // The context is always file-backed here, so the in-memory branch of the context is
            // not reached through this repository.
            _entities = new MeetManagementContext(databaseFilePath);
        }

        public override void Initialize()
        {
            _logger.LogInformation($"{nameof(MeetManagementRepository)} Initializing");
            // Migrate creates the database file if it is missing and applies any pending
            // migrations. It has to finish before the first read or write on a new file.
            _entities.Database.Migrate();
            _entities.GetInfrastructure();

            _logger.LogInformation($"{nameof(MeetManagementRepository)} Initialized");
        }

        public override async Task InitializeAsync(CancellationToken ct = default)
        {
            _logger.LogInformation($"{nameof(MeetManagementRepository)} Initializing");
            await _entities.Database.MigrateAsync(ct);
            _logger.LogInformation($"{nameof(MeetManagementRepository)} Initialized");
        }
    }
}
