/*
 * Filters datalog records by type and round-trips its state through DatalogTypeSettings.
 */
using Elronex.AlphaService.Database.Models;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    public interface IDatalogTypeFilterProvider : IFilterProvider<DatalogRecord>
    {
        DatalogTypeSettings ToProtoBuf();

        void FromProtoBuf(DatalogTypeSettings settings);
    }
}
