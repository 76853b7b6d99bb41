/*
 * Filters any database entity type by a window from FromDate to ToDate, and loads or exports that
 * window through TimeRangeSettings.
 */
using System;
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    public interface ITimeRangeFilterProvider<TDatabaseObject> : IFilterProvider<TDatabaseObject> where TDatabaseObject : class, IDbEntity
    {
        DateTime FromDate { get; set; }

        DateTime ToDate { get; set; }
        
        void FromProtoBuf(TimeRangeSettings settings);

        TimeRangeSettings ToProtoBuf();
    }
}
