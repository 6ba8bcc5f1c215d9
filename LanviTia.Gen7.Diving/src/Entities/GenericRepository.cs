/*
 * Provides generic create, read, update and delete access over an Entity Framework Core context
 * kept in Entities, which derived classes create and prepare in Initialize. Add, AddRange, Update
 * and Remove save at once through Save. UpdateDeferSave and UpdateAll only mark changes, which are
 * written by the next Save, including one made by another immediate call. The query methods build
 * an IQueryable by chaining one Include per named navigation property, so nothing runs until the
 * result is enumerated. The ReadOnly variants use AsNoTracking, so changes to their results are
 * never saved.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using CommonServiceLocator;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Prism.Logging;
using LanviTia.Gen7.Diving.Common.Entities;
using LanviTia.Gen7.Diving.Common.Helpers;
using LanviTia.Gen7.Diving.Common.Interfaces;

namespace LanviTia.Gen7.Diving.Entities
{
	public abstract class GenericRepository<TC> : IGenericRepository where TC : DbContext
	{
		/// <summary>
		/// Assigned by the derived constructor; every member here dereferences it without a null
		/// check.
		/// </summary>
		protected TC Entities;

		public abstract void Initialize();

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public TEntity Add<TEntity>(TEntity entity) where TEntity : class
		{
			var newEntry = Entities.Set<TEntity>().Add(entity);
			Save();
			return newEntry.Entity;
		}

		public void AddRange<TEntity>(IEnumerable<TEntity> entities) where TEntity : class
		{
			Entities.AddRange(entities);
			Save();
		}

		public void Update<TEntity>(TEntity entity) where TEntity : class
		{
			// Entry attaches a detached entity, and setting Modified marks all of its properties,
			// so SaveChanges writes every column, not just the ones that changed.
			var entry = Entities.Entry(entity);
			entry.State = EntityState.Modified;
			Save();
		}

	    public void Backup(string backupPath)
	    {
	        var timer = Stopwatch.StartNew();
	        // A missing backup directory makes the method return silently without creating it.
	        if (!Directory.Exists(backupPath))
	            return;

	        // Every backup goes to the same file name inside the given directory.
	        var file = Path.Combine(backupPath, "DivingEfCore2.db");
	        try
	        {
                // Only SQLite connections can be backed up; with any other provider the method
                // returns without doing anything.
                if (!(Entities.Database.GetDbConnection() is SqliteConnection source))
	                return;

	            var destination = new SqliteConnection($"Data Source=\"{file}\"");

	            // The SQLite backup API needs an open source connection, and the connection stays
	            // open afterwards.
	            if (source.State != System.Data.ConnectionState.Open)
	                source.Open();

	            source.BackupDatabase(destination);
	        }
	        catch (Exception)
	        {
	        }
	    }
        /// <summary>
        /// Marks the entity as fully modified without saving, so several updates can be written by
        /// one later Save.
        /// </summary>
        public void UpdateDeferSave<TEntity>(TEntity entity) where TEntity : class
		{
			var entry = Entities.Entry(entity);
			entry.State = EntityState.Modified;
		}

		public void UpdateAll<TEntity>(IEnumerable<TEntity> entities) where TEntity : class
		{
			// UpdateRange only starts tracking the entities as modified; nothing is written until
			// Save.
			Entities.UpdateRange(entities);
		}

		public bool Any<TEntity>(Expression<Func<TEntity, bool>> predicate = null) where TEntity : class
		{
			// A null predicate asks whether the set holds any row at all.
			return predicate == null
				? Entities.Set<TEntity>().AsNoTracking().Any()
				: Entities.Set<TEntity>().AsNoTracking().Any(predicate);
		}

		public TEntity Remove<TEntity>(TEntity entity) where TEntity : class
		{
			var newEntry = Entities.Set<TEntity>().Remove(entity);
			Save();
			return newEntry.Entity;
		}

		public IQueryable<TEntity> FindByReadOnly<TEntity>(Expression<Func<TEntity, bool>> predicate, params string[] includedProperties)
			where TEntity : class
		{
			var query = Entities.Set<TEntity>().AsNoTracking().Where(predicate);
			// A caller that passes null explicitly for the params array skips the includes here,
			// whereas GetAllReadOnly, GetAll and GetSingle enumerate the array without a null
			// check.
			if (includedProperties != null)
				foreach (var property in includedProperties)
					query = query.Include(property);

			return query;
		}

		public IQueryable<TEntity> GetAllReadOnly<TEntity>(params string[] includedProperties)
			where TEntity : class
		{
			var query = Entities.Set<TEntity>().AsNoTracking();
			foreach (var property in includedProperties)
				query = query.Include(property);

			return query;
		}

		public IQueryable<TEntity> GetAll<TEntity>(params string[] includedProperties)
			where TEntity : class
		{
			// These results are tracked, so changes made to them are written by the next Save.
			IQueryable<TEntity> query = Entities.Set<TEntity>();
			foreach (var property in includedProperties)
				query = query.Include(property);

			return query;
		}

		public IQueryable<TEntity> FindBy<TEntity>(Expression<Func<TEntity, bool>> predicate, params string[] includedProperties)
			where TEntity : class
		{
			var query = Entities.Set<TEntity>().Where(predicate);
			if (includedProperties != null)
				foreach (var property in includedProperties)
					query = query.Include(property);

			return query;
		}

		public TEntity GetSingle<TEntity>(Expression<Func<TEntity, bool>> predicate, params string[] includedProperties)
			where TEntity : class
		{
			var query = Entities.Set<TEntity>().AsQueryable();
			foreach (var property in includedProperties)
				query = query.Include(property);

			// FirstOrDefault returns null when nothing matches and the first row when several
			// match, so uniqueness is not enforced.
			return query.FirstOrDefault(predicate);
		}

		public TEntity GetSingleReadOnly<TEntity>(Expression<Func<TEntity, bool>> predicate, params string[] includedProperties)
			where TEntity : class
		{
			var query = Entities.Set<TEntity>().AsNoTracking();
			if (includedProperties != null)
				foreach (var property in includedProperties)
					query = query.Include(property);

			return query.FirstOrDefault(predicate);
		}

		public int Save()
		{
			try
			{
				// Returns the number of state entries that SaveChanges wrote; a SqliteException
				// reaches the caller unchanged.
				return Entities.SaveChanges();
			}
			catch (SqliteException)
			{
				throw;
			}
		}

		private void Dispose(bool isDisposing)
		{
			// Only an explicit Dispose releases the context; the finalizer path passes false and
			// leaves it alone.
			if (isDisposing)
				Entities.Dispose();
		}

		~GenericRepository()
		{
			Dispose(false);
		}
	}
}
