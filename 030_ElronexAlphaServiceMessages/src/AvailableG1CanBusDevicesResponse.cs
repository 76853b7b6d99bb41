/*
 * Defines protobuf-net wire contracts for asking a host which G1 CAN bus devices it sees. The
 * request has no fields, and the response holds a list of device entries. Each entry carries raw
 * guid bytes, a blocked flag and a blocked_by string, and its Id property exposes the bytes as a
 * Guid. Every class keeps fields the contract does not declare in an extension object reached
 * through IExtensible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaService.Messages
{
    [ProtoContract(Name = "AvailableG1CanBusDevicesResponse")]
    public class AvailableG1CanBusDevicesResponse : IExtensible
    {
        /// <summary>
        /// The list is created at construction and the property has no setter, so it is never null
        /// and deserialized entries are added to this same list. A response with no devices gives
        /// an empty list.
        /// </summary>
        private readonly List<G1CanBusDevice> _devices = new List<G1CanBusDevice>();
        /// <summary>
        /// List of avalable devices seenby host service
        /// </summary>
        [ProtoMember(1, Name = "devices", DataFormat = DataFormat.Default)]
        public List<G1CanBusDevice> devices
        {
            get { return _devices; }
        }

        [ProtoContract(Name = "G1CanBusDevice")]
        public class G1CanBusDevice : IExtensible
        {
            private byte[] _guid;
            /// <summary>
            /// Builds a new Guid from the stored bytes on each read, so it throws if guid is null
            /// or is not exactly 16 bytes long.
            /// </summary>
            public Guid Id { get { return new Guid(_guid); } }

            [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.Default)]
            public byte[] guid
            {
                get { return _guid; }
                set { _guid = value; }
            }
            private bool _blocked = false;
            [ProtoMember(2, IsRequired = false, Name = "blocked", DataFormat = DataFormat.Default)]
            [System.ComponentModel.DefaultValue(false)]
            public bool blocked
            {
                get { return _blocked; }
                set { _blocked = value; }
            }
            private string _blocked_by = "";
            [ProtoMember(3, IsRequired = false, Name = "blocked_by", DataFormat = DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string blocked_by
            {
                get { return _blocked_by; }
                set { _blocked_by = value; }
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [ProtoContract(Name = "AvailableG1CanBusDevicesRequest")]
    public class AvailableG1CanBusDevicesRequest : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
