/*
 * Filters datalog records by alarm and converts its selection to and from DatalogAlarmSettings for
 * protobuf serialization.
 */
using Elronex.AlphaService.Database.Models;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    public interface IDatalogAlarmFilterProvider : IFilterProvider<DatalogRecord>
    {
        DatalogAlarmSettings ToProtoBuf();

        void FromProtoBuf(DatalogAlarmSettings settings);
    }
}
