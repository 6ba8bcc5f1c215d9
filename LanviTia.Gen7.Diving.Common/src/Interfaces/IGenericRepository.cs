/*
 * A generic data-access contract over one context type TC. Every method is generic in the entity
 * type, so one repository instance serves every entity class of that context rather than needing
 * one repository per table. Most reads come in pairs, a plain one and a ReadOnly one with the same
 * parameters. The query methods return IQueryable. includedProperties is a params array, so
 * callers may leave it out or list any number of names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace LanviTia.Gen7.Diving.Common.Interfaces
{
    /// <summary>
    /// Repository over one database context type. Add, AddRange, Update and Remove save at once;
    /// UpdateDeferSave and UpdateAll wait for Save.
    /// </summary>
    public interface IGenericRepository<TC> : IDisposable
    {
        void Initialize();

        TEntity Add<TEntity>(TEntity entity) where TEntity : class;

        void AddRange<TEntity>(IEnumerable<TEntity> entities) where TEntity : class;

        void Update<TEntity>(TEntity entity) where TEntity : class;

        void UpdateDeferSave<TEntity>(TEntity entity) where TEntity : class;

        void UpdateAll<TEntity>(IEnumerable<TEntity> entities) where TEntity : class;

        void Backup(string backupPath);

        /// <summary>
        /// The predicate defaults to null, so callers may call Any with no argument at all.
        /// </summary>
        bool Any<TEntity>(Expression<Func<TEntity, bool>> predicate = null) where TEntity : class;

        TEntity Remove<TEntity>(TEntity entity) where TEntity : class;

        /// <summary>
        /// The result is an IQueryable, so callers can add further Where, OrderBy or Select calls
        /// before enumerating it, and those become part of the same query.
        /// </summary>
        IQueryable<TEntity> FindBy<TEntity>(Expression<Func<TEntity, bool>> predicate, params string[] includedProperties) where TEntity : class;

        IQueryable<TEntity> FindByReadOnly<TEntity>(Expression<Func<TEntity, bool>> predicate, params string[] includedProperties) where TEntity : class;

        IQueryable<TEntity> GetAll<TEntity>(params string[] includedProperties) where TEntity : class;

        IQueryable<TEntity> GetAllReadOnly<TEntity>(params string[] includedProperties) where TEntity : class;

        TEntity GetSingle<TEntity>(Expression<Func<TEntity, bool>> predicate, params string[] includedProperties) where TEntity : class;

        /// <summary>
        /// Unlike the other single-entity lookups, the predicate is a Func rather than an
        /// Expression, so it is ordinary compiled code run against objects and cannot be turned
        /// into a query.
        /// </summary>
        TEntity GetSingleLocal<TEntity>(Func<TEntity, bool> predicate, params string[] includedProperties) where TEntity : class;

        TEntity GetSingleReadOnly<TEntity>(Expression<Func<TEntity, bool>> predicate, params string[] includedProperties) where TEntity : class;

        int Save();

        Task<int> SaveAsync();
    }
}
