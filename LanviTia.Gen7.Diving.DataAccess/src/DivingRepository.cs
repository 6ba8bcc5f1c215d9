/*
 * Concrete repository for DivingContext. The constructor creates its own context, and Initialize
 * logs the name of each pending migration before Migrate applies them all, creating the database
 * if it does not exist.
 */
using LanviTia.Gen7.Diving.Common.Interfaces;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using MoreLinq;

namespace LanviTia.Gen7.Diving.DataAccess
{
    public class DivingRepository : GenericRepository<DivingContext>
    {

        private readonly ILogger<DivingRepository> _logger;
        public DivingRepository(ILogger<DivingRepository> logger)
        {
            _logger = logger;
            Entities = new DivingContext();
        }

        public override void Initialize()
        {
            _logger.LogInformation("DivingRepository Initializing");

            Entities.Database.GetPendingMigrations().ForEach(m =>
                _logger.LogInformation($"Processing Migration: {m}")
            );

            Entities.Database.Migrate();

            _logger.LogInformation("DivingRepository Initialized");
        }
    }
}
