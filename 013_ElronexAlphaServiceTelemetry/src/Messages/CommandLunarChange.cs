/*
 * Describes a change set for one Lunar base station: its id as bytes, its serial and a list of
 * CommandLunarChangeEvent items. Of fills the id and serial from the station, and events are then
 * appended to the list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

using ILunar = Elronex.AlphaService.Telemetry.Devices.BaseStations.ILunar;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = @"CommandLunarChange")]
    public class CommandLunarChange : IExtensible
    {
        /// <summary>
        /// Unlike CommandIcmChange.Of, the serial is copied with no type check, since ILunar
        /// exposes it directly. A null lunar throws when Id is read.
        /// </summary>
        public static CommandLunarChange Of(ILunar lunar)
        {
            return new CommandLunarChange()
            {
                guid = lunar.Id.ToByteArray(), 
                serial = lunar.SerialNumber
            };
        }
        
        private byte[] _guid;
        [ProtoMember(1, IsRequired = false, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private long _serial;
        [ProtoMember(2, IsRequired = false, Name = @"serial", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [DefaultValue(default(long))]
        public long serial
        {
            get { return _serial; }
            set { _serial = value; }
        }
        /// <summary>
        /// Read-only and created up front, so it is never null; protobuf-net adds items into this
        /// instance on read.
        /// </summary>
        private readonly List<CommandLunarChangeEvent> _events = new List<CommandLunarChangeEvent>();
        [ProtoMember(10, Name = @"events", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CommandLunarChangeEvent> events
        {
            get { return _events; }
        }
        /// <summary>
        /// Keeps unknown wire fields for round trips.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
