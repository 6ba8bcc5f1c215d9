/*
 * Declares what a repository over context type TC offers. Each method is generic in the entity
 * class, so one instance serves every entity set of that context. It covers add, remove and update
 * in sync and async forms, predicate lookups that can eager-load navigation paths, an Any test,
 * and explicit saves. Lookups that return IQueryable let callers add more LINQ operators before
 * enumerating.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Swimming.DataAccess.Interfaces
{
    /// <summary>
    /// Repository over one DbContext, as implemented by GenericRepository. Every write saves at
    /// once. Include paths are navigation property names as strings, such as "Groups.Sets".
    /// Initialize or InitializeAsync must run before the first use.
    /// </summary>
    public interface IGenericRepository<TC> : IDisposable where TC : DbContext
    {
        TEntity Add<TEntity>(TEntity entity) where TEntity : class;

        Task<TEntity> AddAsync<TEntity>(TEntity entity) where TEntity : class;

        bool Any<TEntity>(Expression<Func<TEntity, bool>> predicate = null) where TEntity : class;

        /// <summary>
        /// FindBy and GetAll return queries rather than lists. The ReadOnly forms take the same
        /// arguments, and their signatures differ only in name.
        /// </summary>
        IQueryable<TEntity> FindBy<TEntity>(Expression<Func<TEntity, bool>> predicate,
            params string[] includedProperties) where TEntity : class;

        IQueryable<TEntity> FindByReadOnly<TEntity>(Expression<Func<TEntity, bool>> predicate,
            params string[] includedProperties) where TEntity : class;

        IQueryable<TEntity> GetAll<TEntity>(params string[] includedProperties) where TEntity : class;

        IQueryable<TEntity> GetAllReadOnly<TEntity>(params string[] includedProperties) where TEntity : class;

        TEntity GetSingle<TEntity>(Expression<Func<TEntity, bool>> predicate,
            params string[] includedProperties) where TEntity : class;

        Task<TEntity> GetSingleAsync<TEntity>(Expression<Func<TEntity, bool>> predicate,
            params string[] includedProperties) where TEntity : class;

        TEntity GetSingleReadOnly<TEntity>(Expression<Func<TEntity, bool>> predicate,
            params string[] includedProperties) where TEntity : class;

        /// <summary>
        /// Its include parameter is named includes, not includedProperties as elsewhere, so callers
        /// that pass it by name must use that spelling.
        /// </summary>
        Task<TEntity> GetSingleReadOnlyAsync<TEntity>(Expression<Func<TEntity, bool>> predicate,
            params string[] includes) where TEntity : class;

        void Initialize();

        Task InitializeAsync(CancellationToken ct = default);

        TEntity Remove<TEntity>(TEntity entity) where TEntity : class;

        Task<TEntity> RemoveAsync<TEntity>(TEntity entity) where TEntity : class;

        int Save();

        Task<int> SaveAsync();

        /// <summary>
        /// Update returns nothing, while UpdateAsync returns the entity.
        /// </summary>
        void Update<TEntity>(TEntity entity) where TEntity : class;

        Task<TEntity> UpdateAsync<TEntity>(TEntity entity) where TEntity : class;
    }
}
