/*
 * Describes a protobuf-net message with a required identifier and two optional name strings.
 * Unlike the command classes, it does not implement ITelemetryMessage, and its Guid property is
 * read-only.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "TelemetryNotificationConfirmer")]
    public class TelemetryNotificationConfirmer :
        IExtensible
    {
        /// <summary>
        /// Returns Guid.Empty when no identifier bytes are set, so reading it on a fresh instance
        /// does not throw. Bytes of any length other than 16 still make the Guid constructor throw.
        /// </summary>
        public Guid Guid { get => guid == null ? Guid.Empty : new Guid(guid); }


        private byte[] _guid;

        [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.Default)]
        public byte[] guid
        {
            get => _guid;
            set => _guid = value;
        }

        private string _user_name = "";

        [ProtoMember(3, IsRequired = false, Name = "user_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string user_name
        {
            get => _user_name;
            set => _user_name = value;
        }

        private string _full_name = "";

        [ProtoMember(4, IsRequired = false, Name = "full_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string full_name
        {
            get => _full_name;
            set => _full_name = value;
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
