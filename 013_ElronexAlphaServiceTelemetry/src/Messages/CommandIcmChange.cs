/*
 * Describes a change set for one ICM device: its id as bytes, an optional serial and a list of
 * CommandIcmChangeEvent items. Of seeds the id and serial from a device, after which callers
 * append events to the list before serializing.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

using IIcm = Elronex.AlphaService.Telemetry.Devices.IIcm;
using IAlphaScout = Elronex.AlphaService.Telemetry.Devices.Handhelds.IAlphaScout;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = @"CommandIcmChange")]
    public class CommandIcmChange : IExtensible
    {
        /// <summary>
        /// Creates a change message for provided icm
        /// </summary>
        /// <param name="icm"></param>
        public static CommandIcmChange Of(IIcm icm)
        {
            // Id is read without a check, so a null icm throws NullReferenceException here.
            var message = new CommandIcmChange()
            {
                guid = icm.Id.ToByteArray()
            };

            // Only IAlphaScout devices supply a serial. For any other device it stays 0, which
            // equals the DefaultValue and so is not written.
            if (icm is IAlphaScout) message.serial = (icm as IAlphaScout).SerialNumber;

            return message;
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
        /// Created here and exposed read-only, so it is never null; protobuf-net adds deserialized
        /// items into this same instance.
        /// </summary>
        private readonly List<CommandIcmChangeEvent> _events = new List<CommandIcmChangeEvent>();
        [ProtoMember(10, Name = @"events", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CommandIcmChangeEvent> events
        {
            get { return _events; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
