/*
 * Preset time ranges for filters, serialized by protobuf-net. CUSTOM is 0, which is the protobuf
 * default, and the presets run from 1 to 5 in order of span, from a day to a year. The numbers,
 * not the names, go on the wire.
 */
using ProtoBuf;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    [ProtoContract(Name = @"TimeRangeSelectionMode")]
    public enum TimeRangeSelectionMode
    {
        [ProtoEnum(Name = @"CUSTOM", Value = 0)]
        CUSTOM = 0,

        [ProtoEnum(Name = @"LAST_DAY", Value = 1)]
        LAST_DAY = 1,

        [ProtoEnum(Name = @"LAST_WEEK", Value = 2)]
        LAST_WEEK = 2,

        [ProtoEnum(Name = @"LAST_MONTH", Value = 3)]
        LAST_MONTH = 3,

        [ProtoEnum(Name = @"LAST_SIX_MONTH", Value = 4)]
        LAST_SIX_MONTH = 4,

        [ProtoEnum(Name = @"LAST_YEAR", Value = 5)]
        LAST_YEAR = 5
    }
}
