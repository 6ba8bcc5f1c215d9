/*
 * Generic Entity Framework Core data access over a context of type TC, which a subclass must place
 * in Entities before use. Add, AddRange, Update and Remove write through at once by calling Save,
 * while UpdateDeferSave and UpdateAll only change tracking state and need a later Save or
 * SaveAsync. The plain query methods return tracked entities. The ReadOnly variants use
 * AsNoTracking, so their results must be passed to Update to be saved. Include paths are strings
 * such as "Teams.AthletesDb", and disposing the repository disposes the context.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.Sqlite;
using LanviTia.Gen7.Diving.Common.Interfaces;
using MoreLinq;
using System;

using System.Collections.Generic;

using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Diving.DataAccess
{
    public abstract class GenericRepository<TC> : IGenericRepository<TC>, IDisposable where TC : DbContext
    {
        /// <summary>
        /// Owned by this repository and disposed with it; a subclass constructor assigns it.
        /// </summary>
        protected TC Entities;

        /// <summary>
        /// Left to subclasses; the diving repository applies migrations here.
        /// </summary>
        public abstract void Initialize();

        #region IDisposable Members

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        public TEntity Add<TEntity>(TEntity entity) where TEntity : class
        {
            // Returns the tracked instance after the save, so store-generated keys are already
            // filled in.
            var eNewEntity = Entities.Set<TEntity>().Add(entity);
            Save();
            return eNewEntity.Entity;
        }

        public void AddRange<TEntity>(IEnumerable<TEntity> entities) where TEntity : class
        {
            // Adds through the context rather than a typed set, so one call can mix entity types;
            // everything reachable is written in one SaveChanges.
            Entities.AddRange(entities);
            Save();
        }

        public void Update<TEntity>(TEntity entity) where TEntity : class
        {
            // Setting Modified attaches a detached entity and marks every property changed, so all
            // columns are written, not only the edited ones.
            Entities.Entry(entity).State = EntityState.Modified;
            Save();
        }

        /// <summary>
        /// Copies the whole SQLite database into DivingEfCore2.db inside backupPath. It returns
        /// without writing when the folder is missing or the context is not on a SqliteConnection.
        /// Any exception from opening or copying is caught and dropped.
        /// </summary>
        public void Backup(string backupPath)
        {
            var timer = Stopwatch.StartNew();
            if (!Directory.Exists(backupPath))
            {
                return;
            }
            var backupFile = Path.Combine(backupPath, "DivingEfCore2.db");
            try
            {
                var connection = Entities.Database.GetDbConnection() as SqliteConnection;
                if (connection == null)
                {
                    return;
                }
                var backupConnection = new SqliteConnection($"Data Source=\"{backupFile}\"");

                // BackupDatabase needs an open source connection; one that EF Core already opened
                // is reused as it is.
                if (connection.State != System.Data.ConnectionState.Open)
                {
                    connection.Open();
                }

                connection.BackupDatabase(backupConnection);
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Only marks the entity; nothing is written until Save or SaveAsync runs, so several
        /// updates can share one SaveChanges.
        /// </summary>
        public void UpdateDeferSave<TEntity>(TEntity entity) where TEntity : class
        {
            Entities.Entry(entity).State = EntityState.Modified;
        }

        public void UpdateAll<TEntity>(IEnumerable<TEntity> entities) where TEntity : class
        {
            // UpdateRange tracks each entity and what it reaches, as Modified when its key is set
            // and Added otherwise; no save happens here.
            Entities.UpdateRange(entities);
        }

        public bool Any<TEntity>(Expression<Func<TEntity, bool>> predicate = null) where TEntity : class
        {
            // With no predicate, true if the set has any row; the check runs in the database and
            // tracks nothing.
            return predicate == null ? Entities.Set<TEntity>().AsNoTracking().Any() : Entities.Set<TEntity>().AsNoTracking().Any(predicate);
        }

        public TEntity Remove<TEntity>(TEntity entity) where TEntity : class
        {
            // Marks the entity Deleted and saves at once, returning the same instance.
            var eNewEntity = Entities.Set<TEntity>().Remove(entity);
            Save();
            return eNewEntity.Entity;
        }

        /// <summary>
        /// The predicate becomes part of the SQL query; a null includedProperties means no
        /// includes.
        /// </summary>
        public IQueryable<TEntity> FindByReadOnly<TEntity>(Expression<Func<TEntity, bool>> predicate, params string[] includedProperties) where TEntity : class
        {
            IQueryable<TEntity> query = Entities.Set<TEntity>().AsNoTracking().Where(predicate);
            if (includedProperties != null)
            {
                foreach (var includeProperty in includedProperties)
                {
                    query = query.Include(includeProperty);
                }
            }
            return query;
        }

        public IQueryable<TEntity> GetAllReadOnly<TEntity>(params string[] includedProperties) where TEntity : class
        {
            IQueryable<TEntity> items = Entities.Set<TEntity>().AsNoTracking();
            // params yields an empty array when no paths are passed, so the loop is skipped.
            foreach (var includeProperty in includedProperties)
            {
                items = items.Include(includeProperty);
            }
            return items;
        }

        public IQueryable<TEntity> GetAll<TEntity>(params string[] includedProperties) where TEntity : class
        {
            // Tracked: changes to returned entities are written by the next Save.
            IQueryable<TEntity> items = Entities.Set<TEntity>();
            foreach (var includeProperty in includedProperties)
            {
                items = items.Include(includeProperty);
            }
            return items;
        }

        public IQueryable<TEntity> FindBy<TEntity>(Expression<Func<TEntity, bool>> predicate, params string[] includedProperties) where TEntity : class
        {
            // Same as FindByReadOnly, but the results are tracked.
            IQueryable<TEntity> query = Entities.Set<TEntity>().Where(predicate);
            if (includedProperties != null)
            {
                foreach (var includeProperty in includedProperties)
                {
                    query = query.Include(includeProperty);
                }
            }
            return query;
        }

        public TEntity GetSingle<TEntity>(Expression<Func<TEntity, bool>> predicate, params string[] includedProperties) where TEntity : class
        {
            IQueryable<TEntity> items = Entities.Set<TEntity>().AsQueryable();
            if (includedProperties != null)
            {
                foreach (var includeProperty in includedProperties)
                {
                    items = items.Include(includeProperty);
                }
            }
            // FirstOrDefault with the expression runs in the database and returns null when
            // nothing matches.
            return items.FirstOrDefault(predicate);
        }

        /// <summary>
        /// Takes a plain delegate, not an expression, so it cannot be turned into SQL. The whole
        /// set, with its includes, is loaded and tracked, then filtered in memory, so the cost
        /// grows with the table's size.
        /// </summary>
        public TEntity GetSingleLocal<TEntity>(Func<TEntity, bool> predicate, params string[] includedProperties) where TEntity : class
        {
            IQueryable<TEntity> items = Entities.Set<TEntity>().AsQueryable();
            if (includedProperties != null)
            {
                foreach (var includeProperty in includedProperties)
                {
                    items = items.Include(includeProperty);
                }
            }

            var itemList = items.ToList();
            // First match in load order, or null.
            return itemList.FirstOrDefault(predicate);
        }

        public TEntity GetSingleReadOnly<TEntity>(Expression<Func<TEntity, bool>> predicate, params string[] includedProperties) where TEntity : class
        {
            IQueryable<TEntity> items = Entities.Set<TEntity>().AsNoTracking();
            if (includedProperties != null)
            {
                foreach (var includeProperty in includedProperties)
                {
                    items = items.Include(includeProperty);
                }
            }
            return items.FirstOrDefault(predicate);
        }

        /// <summary>
        /// Returns the number of state entries written to the database.
        /// </summary>
        public int Save()
        {
            return Entities.SaveChanges();
        }

        public Task<int> SaveAsync()
        {
            return Entities.SaveChangesAsync();
        }

        /// <summary>
        /// Implementation of Dispose pattern.
        /// </summary>
        private void Dispose(bool isDisposing)
        {
            // From the finalizer the context is left alone, since managed objects may already have
            // been finalized.
            if (!isDisposing)
            {
                return;
            }

            Entities.Dispose();
        }

        /// <summary>
        /// Runs only when Dispose was not called, and then does nothing to the context.
        /// </summary>
        ~GenericRepository()
        {
            Dispose(false);
        }
    }
}
