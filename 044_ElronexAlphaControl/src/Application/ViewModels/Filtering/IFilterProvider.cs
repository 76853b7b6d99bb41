/*
 * Supplies a filter as an expression tree, which a LINQ provider can translate when Target is
 * Database, together with a CanBeApplied flag.
 */
using System;
using System.Linq.Expressions;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering
{
    public interface IFilterProvider<DbEntity>  where DbEntity : class, IDbEntity
    {
        bool CanBeApplied { get; }

        ExpressionTarget Target { get; }

        Expression<Func<DbEntity, bool>> GetPredicate();
    }
}
