/*
 * Alarm kinds for datalog filtering, serialized by protobuf-net under explicit names and numbers.
 * Each value is a distinct power of two from 1 to 256, so a set of alarms fits in one integer as
 * bits. Changing a Value changes what already serialized data decodes to.
 */
using ProtoBuf;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering.FilterProvider
{
    [ProtoContract(Name = @"DatalogAlarms")]
    public enum DatalogAlarms
    {
        [ProtoEnum(Name = @"RadioLinkLost", Value = 1)]
        RadioLinkLost = 1,

        [ProtoEnum(Name = @"EvacIssued", Value = 2)]
        EvacIssued = 2,

        [ProtoEnum(Name = @"EvacConfirmed", Value = 4)]
        EvacConfirmed = 4,

        [ProtoEnum(Name = @"Temperature", Value = 8)]
        Temperature = 8,

        [ProtoEnum(Name = @"Battery", Value = 16)]
        Battery = 16,

        [ProtoEnum(Name = @"Manual", Value = 32)]
        Manual = 32,

        [ProtoEnum(Name = @"Motion", Value = 64)]
        Motion = 64,

        [ProtoEnum(Name = @"PressureWarning", Value = 128)]
        PressureWarning = 128,

        [ProtoEnum(Name = @"PressureAlarm", Value = 256)]
        PressureAlarm = 256
    }
}
