using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using Elronex.Library;
using NLog;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// Entity Framework repository over one entity set of the AlphaControl context. Built with flags, it makes
    /// its own context (through AlphaControlFactory) and disposes it with itself; built on a given context, it
    /// leaves that context to its owner. Changes reach the database on SaveChanges.
    /// </summary>
    public class DatabaseRepository<TEntity> : IDatabaseRepository<TEntity> where TEntity : class
    {
        protected readonly Logger logger = NLogManager.GetLogger(typeof(DatabaseRepository<TEntity>));

        private readonly AlphaControl context;

        /// <summary>
        /// This is true only when the flag constructor made the context, and it decides whether
        /// Dispose closes it.
        /// </summary>
        private readonly bool ownsContext;

        private DbContextTransaction transaction;

        public DatabaseRepository()
            : this(true, true, true)
        {
        }

        /// <summary>
        /// With lazy loading off, navigation properties stay null unless they are loaded
        /// explicitly. With detectChanges off, edits to tracked entities are saved only after their
        /// state is set, for example through Update.
        /// </summary>
        public DatabaseRepository(bool lazy, bool detectChanges = true, bool validateOnSave = true)
        {
            this.context = new AlphaControlFactory().CreateAlphaControl();
            this.context.Configuration.LazyLoadingEnabled = lazy;
            this.context.Configuration.AutoDetectChangesEnabled = detectChanges;
            this.context.Configuration.ValidateOnSaveEnabled = validateOnSave;
            this.ownsContext = true;
        }

        /// <summary>
        /// The given context keeps its own configuration, and Dispose leaves it open for its owner
        /// to dispose.
        /// </summary>
        public DatabaseRepository(AlphaControl context)
        {
            this.context = context;
        }

        public DbContext DbContext => this.context;

        public IAlphaControlContext AlphaControlContext => this.context;

        /// <summary>
        /// The query is deferred, so it must be enumerated before this repository is disposed.
        /// </summary>
        public IQueryable<TEntity> Query()
        {
            return this.context.Set<TEntity>();
        }

        public IEnumerable<TEntity> SelectAll()
        {
            return this.context.Set<TEntity>().ToList();
        }

        public IEnumerable<TEntity> Select(Expression<Func<TEntity, bool>> predicate)
        {
            return this.context.Set<TEntity>().Where(predicate).ToList();
        }

        /// <summary>
        /// Filters the rows in memory, so the predicate may call methods the database cannot run.
        /// </summary>
        public IEnumerable<TEntity> SelectContext(Func<TEntity, bool> predicate)
        {
            // AsEnumerable pulls every row of the table into memory before the predicate runs.
            return this.context.Set<TEntity>().AsEnumerable().Where(predicate).ToList();
        }

        public TEntity FirstOrDefault(Expression<Func<TEntity, bool>> predicate)
        {
            return this.context.Set<TEntity>().FirstOrDefault(predicate);
        }

        public TEntity Delete(TEntity entity)
        {
            // Remove throws on a detached entity, so attaching first lets a caller delete an
            // instance this context never loaded.
            if (this.GetState(entity) == EntityState.Detached)
            {
                this.context.Set<TEntity>().Attach(entity);
            }

            return this.context.Set<TEntity>().Remove(entity);
        }

        public void DeleteAll()
        {
            // This loads every row and marks each one deleted. Nothing leaves the database before
            // SaveChanges, and each row is then deleted on its own.
            this.context.Set<TEntity>().RemoveRange(this.context.Set<TEntity>().ToList());
        }

        public TEntity Update(TEntity entity)
        {
            // Setting the state attaches a detached entity and marks every property modified.
            // SaveChanges then writes all columns, including ones the caller never set.
            this.SetState(entity, EntityState.Modified);
            return entity;
        }

        public TEntity Insert(TEntity entity)
        {
            return this.context.Set<TEntity>().Add(entity);
        }

        public int SaveChanges()
        {
            return this.context.SaveChanges();
        }

        public TEntity Attach(TEntity item)
        {
            return this.context.Set<TEntity>().Attach(item);
        }

        public TEntity SetState(TEntity item, EntityState state)
        {
            this.context.Entry(item).State = state;
            return item;
        }

        public EntityState GetState(TEntity item)
        {
            return this.context.Entry(item).State;
        }

        public void StartTransaction(IsolationLevel isolationLevel)
        {
            // SaveChanges calls made after this run inside the transaction until Commit or
            // Rollback.
            this.transaction = this.context.Database.BeginTransaction(isolationLevel);
        }

        public void CommitTransaction()
        {
            // Without StartTransaction, Commit and Rollback do nothing.
            if (this.transaction != null)
            {
                this.transaction.Commit();
                this.EndTransaction();
            }
        }

        public void RollbackTransaction()
        {
            if (this.transaction != null)
            {
                this.transaction.Rollback();
                this.EndTransaction();
            }
        }

        public void Dispose()
        {
            // An open transaction is disposed before the context, and disposing it without a
            // commit rolls it back.
            this.EndTransaction();
            if (this.ownsContext)
            {
                this.context.Dispose();
            }
        }

        private void EndTransaction()
        {
            // This may run more than once, because the field is null after the first call.
            this.transaction?.Dispose();
            this.transaction = null;
        }
    }
}
