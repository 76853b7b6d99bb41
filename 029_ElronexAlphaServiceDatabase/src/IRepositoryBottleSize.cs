/*
 * Disposable BottleSize repository that adds a query for the sizes belonging to one bottle
 * standard id.
 */
using System;
using System.Collections.Generic;

namespace Elronex.AlphaService.Database {
    public interface IRepositoryBottleSize : IDatabaseRepository<BottleSize>, IDisposable {

        IEnumerable<BottleSize> Select(Guid bottleStandardId);
    }
}
