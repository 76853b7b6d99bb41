/*
 * Filters incidents by alarm and round-trips its state through IcmAlarmSettings for protobuf.
 */
using Elronex.AlphaService.Database;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    public interface IIcmAlarmFilterProvider : IFilterProvider<Incident>
    {
        IcmAlarmSettings ToProtoBuf();

        void FromProtoBuf(IcmAlarmSettings settings);
    }
}
