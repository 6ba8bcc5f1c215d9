/*
 * Wraps an EF Core DbContext, which a subclass supplies through the protected _entities field, and
 * exposes generic create, read, update and delete calls for any entity class that the context
 * maps. Reads go through two private builders. Query returns tracked queryables, while
 * ReadOnlyQuery adds AsNoTracking, and both chain string Include paths. Every write (Add, Remove,
 * Update and their async forms) stages the change and then calls Save or SaveAsync at once, so
 * each call commits everything the shared context is tracking. Subclasses must assign _entities in
 * their constructor and implement the two Initialize methods, and disposing the repository
 * disposes that context.
 */
using LanviTia.Gen7.Swimming.DataAccess.Interfaces;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Swimming.DataAccess
{
    public abstract class GenericRepository<TC> :
        IGenericRepository<TC> where TC : DbContext
    {
        /// <summary>
        /// This is the context every method works on. It stays null until a subclass constructor
        /// assigns it, so calling any member before then throws. The repository owns it, and
        /// Dispose releases it.
        /// </summary>
        protected TC _entities;

        public void Dispose()
        {
            // Runs the disposing path, then suppresses finalization because the finalizer would
            // have nothing left to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public TEntity Add<TEntity>(TEntity entity) where TEntity : class
        {
            // Add only starts tracking the entity as Added. The Save call right after it writes
            // the row, along with any other pending change in the shared context, and fills
            // store-generated keys into the returned entity.
            var result = _entities.Set<TEntity>().Add(entity);
            Save();

            return result.Entity;
        }

        public async Task<TEntity> AddAsync<TEntity>(TEntity entity) where TEntity : class
        {
            var result = await _entities.Set<TEntity>().AddAsync(entity);
            await SaveAsync();

            return result.Entity;
        }

        public bool Any<TEntity>(Expression<Func<TEntity, bool>> predicate = null)
            where TEntity : class
        {
            // With a predicate only matching rows count; without one the check is whether the set
            // has any row at all.
            if (predicate != null)
            {
                return _entities.Set<TEntity>().AsNoTracking().Any(predicate);
            }
            return _entities.Set<TEntity>().AsNoTracking().Any();
        }

        public IQueryable<TEntity> FindBy<TEntity>
            (Expression<Func<TEntity, bool>> predicate,
            params string[] includedProperties) where TEntity : class
        {
            // Returns an unexecuted, tracked query. The SQL runs only when the caller enumerates
            // it, so the context must still be undisposed at that point.
            return Query<TEntity>(includedProperties).Where(predicate);
        }

        public IQueryable<TEntity> FindByReadOnly<TEntity>
            (Expression<Func<TEntity, bool>> predicate,
            params string[] includedProperties) where TEntity : class
        {
            // Applies the same filter to an AsNoTracking query. Changing the results alters
            // nothing in the database unless they are later passed to Update.
            return ReadOnlyQuery<TEntity>(includedProperties).Where(predicate);
        }

        public IQueryable<TEntity> GetAll<TEntity>(params string[] includedProperties)
            where TEntity : class
        {
            return Query<TEntity>(includedProperties);
        }

        public IQueryable<TEntity> GetAllReadOnly<TEntity>(params string[] includedProperties)
            where TEntity : class
        {
            return ReadOnlyQuery<TEntity>(includedProperties);
        }

        public TEntity GetSingle<TEntity>(
            Expression<Func<TEntity, bool>> predicate,
            params string[] includedProperties) where TEntity : class
        {
            // FirstOrDefault returns null when nothing matches and the first row when several
            // match; no uniqueness is checked.
            return Query<TEntity>(includedProperties).FirstOrDefault(predicate);
        }

        public Task<TEntity> GetSingleAsync<TEntity>(
            Expression<Func<TEntity, bool>> predicate,
            params string[] includedProperties) where TEntity : class
        {
            return Query<TEntity>(includedProperties).FirstOrDefaultAsync(predicate);
        }

        public TEntity GetSingleReadOnly<TEntity>(
            Expression<Func<TEntity, bool>> predicate,
            params string[] includedProperties) where TEntity : class
        {
            return ReadOnlyQuery<TEntity>(includedProperties).FirstOrDefault(predicate);
        }

        public Task<TEntity> GetSingleReadOnlyAsync<TEntity>(
            Expression<Func<TEntity, bool>> predicate,
            params string[] includedProperties) where TEntity : class
        {
            return ReadOnlyQuery<TEntity>(includedProperties).FirstOrDefaultAsync(predicate);
        }

        public TEntity Remove<TEntity>(TEntity entity) where TEntity : class
        {
            var result = _entities.Set<TEntity>().Remove(entity);
            Save();

            return result.Entity;
        }

        public async Task<TEntity> RemoveAsync<TEntity>(TEntity entity) where TEntity : class
        {
            var result = _entities.Set<TEntity>().Remove(entity);
            await SaveAsync();

            return result.Entity;
        }

        public int Save()
        {
            return _entities.SaveChanges();
        }

        public async Task<int> SaveAsync()
        {
            return await _entities.SaveChangesAsync();
        }

        public void Update<TEntity>(TEntity entity) where TEntity : class
        {
            // Marks only this entity as Modified, so all of its mapped columns are written while
            // related entities in its graph are left as they were, unlike UpdateAsync.
            _entities.Entry(entity).State = EntityState.Modified;
            Save();
        }

        public async Task<TEntity> UpdateAsync<TEntity>(TEntity entity) where TEntity : class
        {
            // DbContext.Update walks the whole graph: entities with a key set become Modified, and
            // those without a key become Added.
            var result = _entities.Update(entity);
            await SaveAsync();

            return result.Entity;
        }

        private void Dispose(bool isDisposing)
        {
            // Only the disposing path releases the context. When called from the finalizer, the
            // context object may already have been finalized, so nothing is done.
            if (!isDisposing)
            {
                return;
            }

            _entities.Dispose();
        }

        ~GenericRepository()
        {
            Dispose(false);
        }

        private IQueryable<TEntity> Query<TEntity>(params string[] includedProperties)
            where TEntity : class
        {
            IQueryable<TEntity> query = _entities.Set<TEntity>().AsQueryable();
            if (includedProperties != null)
            {
                // Chains one Include per path. For example, {"A","B"} yields
                // Set.Include("A").Include("B"), while an empty array returns the seed query
                // unchanged. The null check covers callers that pass null explicitly instead of
                // omitting the params.
                return includedProperties.Aggregate(query,
                    (current, include) => current.Include(include));
            }

            return query;
        }

        private IQueryable<TEntity> ReadOnlyQuery<TEntity>(params string[] includedProperties)
            where TEntity : class
        {
            // Same as Query but starts from AsNoTracking, so the read-only public methods return
            // entities the context does not track.
            IQueryable<TEntity> query = _entities.Set<TEntity>().AsNoTracking();
            if (includedProperties != null)
            {
                return includedProperties.Aggregate(query,
                    (current, include) => current.Include(include));
            }

            return query;
        }

        public abstract void Initialize();
        public abstract Task InitializeAsync(CancellationToken ct = default);
    }
}
