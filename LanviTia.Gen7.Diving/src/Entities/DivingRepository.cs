/*
 * Ties the generic repository to a diving database context opened from the given file name.
 * Initialize logs each pending Entity Framework Core migration by name and then applies them all
 * with Migrate.
 */
using System.Linq.Expressions;
using Prism.Logging;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Query;
using CommonServiceLocator;
using MoreLinq;
using LanviTia.Gen7.Diving.Common.Entities;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;
namespace LanviTia.Gen7.Diving.Entities
{
	public class DivingRepository : GenericRepository<DivingContext>
	{
		public DivingRepository(string dbFileName)
		{
			Entities = new DivingContext(dbFileName);
		}

		public override void Initialize()
		{
			// The logger is resolved from the global service locator, so one must be registered
			// before Initialize runs.
			var logger = ServiceLocator.Current.GetInstance<ILoggerFacade>();
			logger.Log("DivingRepository Initializing");
			// Pending migrations are listed before Migrate runs, because none remain pending
			// afterwards.
			Entities.Database.GetPendingMigrations().ForEach(m => logger.Log("Processing Migration: " + m));
			Entities.Database.Migrate();

			logger.Log("DivingRepository Initialized");
		}
	}
}
