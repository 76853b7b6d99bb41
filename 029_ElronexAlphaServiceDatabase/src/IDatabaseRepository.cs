using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// Disposing the repository also disposes its context, so do not reuse queries after disposal.
    /// </summary>
    public interface IDatabaseRepository<TEntity> : IDisposable
    {
        /// <summary>
        /// Returns an <see cref="System.Linq.IQueryable"/> that represents a sequence of query results.
        /// </summary>
        /// <returns>An <see cref="System.Linq.IQueryable"/> that can be used to iterate through the collection.</returns>
        IQueryable<TEntity> Query();

        /// <summary>
        /// This method recoveres all elements.
        /// </summary>
        /// <returns>an <see cref="System.Collections.Generic.IEnumerable"/>.</returns>
        IEnumerable<TEntity> SelectAll();

        /// <summary>
        /// This method expect a search expression e.g. t => t.FirstName == firstName
        /// </summary>
        /// <param name="predicate">the search expression.</param>
        /// <returns>returns a <see cref="System.Collections.Generic.IEnumerable"/> of the found items.</returns>
        IEnumerable<TEntity> Select(Expression<Func<TEntity, bool>> predicate);

        /// <summary>
        /// This method expect a search expression e.g. t => t.FirstName == firstName
        /// </summary>
        /// <param name="predicate">the search expression.</param>
        /// <returns>returns the entity that fits the search expression.</returns>
        TEntity FirstOrDefault(Expression<Func<TEntity, bool>> predicate);

        /// <summary>
        /// This method deletes the given entity.
        /// </summary>
        /// <param name="entity">the entity to delete.</param>
        /// <returns>the entity that has been deleted.</returns>
        TEntity Delete(TEntity entity);

        /// <summary>
        /// Removes all entries from this table.
        /// </summary>
        void DeleteAll();

        /// <summary>
        /// This method update an existing <paramref name="entity"/>.
        /// </summary>
        /// <param name="entity">the entity to update.</param>
        /// <returns>the updated entity.</returns>
        TEntity Update(TEntity entity);

        /// <summary>
        /// This methods insert a new element in the database.
        /// </summary>
        /// <param name="entity">the new entity.</param>
        /// <returns>returns the inserted entity.</returns>
        TEntity Insert(TEntity entity);

        /// <summary>
        /// This method calls SaveChanges on the context.
        /// </summary>
        /// <returns>> The number of objects written to the underlying data source.</returns>
        int SaveChanges();

        /// <summary>
        /// This method attaches an entity to the context. 
        /// </summary>
        /// <param name="item">the entity to attach.</param>
        /// <returns>returns the attached entity.</returns>
        TEntity Attach(TEntity item);

        /// <summary>
        /// This method sets the entity state.
        /// </summary>
        /// <param name="item">the entity.</param>
        /// <param name="state">the entity state.</param>
        /// <returns>returns the entity.</returns>
        TEntity SetState(TEntity item, EntityState state);

        /// <summary>
        /// This method returns the current entity state.
        /// </summary>
        /// <param name="item">the entity.</param>
        /// <returns>the entity state.</returns>
        EntityState GetState(TEntity item);

        /// <summary>
        /// Start a database transaction.
        /// </summary>
        /// <param name="isolationLevel">isolation level to use.</param>
        void StartTransaction(IsolationLevel isolationLevel);

        /// <summary>
        /// Commit the current transaction. If none exists do nothing.
        /// </summary>
        void CommitTransaction();

        /// <summary>
        /// Rollback the current transaction. If none exists do nothing.
        /// </summary>
        void RollbackTransaction();
    }
}
