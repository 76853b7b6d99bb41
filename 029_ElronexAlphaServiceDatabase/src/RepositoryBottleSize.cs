/*
 * Provides BottleSize data access on top of the generic DatabaseRepository and adds a lookup of
 * every size that belongs to one bottle standard.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Entity.Validation;

namespace Elronex.AlphaService.Database
{
    /// <summary>
    /// Repository for BottleSize
    /// </summary>
    public class RepositoryBottleSize : DatabaseRepository<BottleSize>, IRepositoryBottleSize
    {
        public RepositoryBottleSize() : 
            base(true, true, true) 
        { }

        public RepositoryBottleSize(bool lazy, bool detectChanges, bool validateOnSave) :
            base(lazy, detectChanges, validateOnSave) 
        { }

        /// <summary>
        /// Filters on the standard ID and sorts ascending by VolumeLiter, so sizes come back
        /// smallest first; a standard with no sizes yields nothing.
        /// </summary>
        public IEnumerable<BottleSize> Select(Guid bottleStandardId)
        {
            return Select(b => b.BottleStandardId.Equals(bottleStandardId)).OrderBy(b => b.VolumeLiter);
        }
    }
}
