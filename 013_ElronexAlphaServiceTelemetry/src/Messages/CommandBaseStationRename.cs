/*
 * Describes a protobuf-net command message with a required identifier in field 1 and two optional
 * strings in fields 2 and 3. The Id property converts to and from the identifier bytes and is not
 * serialized itself.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "CommandBaseStationRename")]
    public class CommandBaseStationRename : ITelemetryMessage, IExtensible
    {
		/// <summary>
		/// Setting Id stores the 16 bytes from Guid.ToByteArray. Reading it calls new Guid on those
		/// bytes, which throws if guid is null or not exactly 16 bytes long.
		/// </summary>
		public System.Guid Id { get => new Guid(guid); set => guid = value.ToByteArray(); }

		private byte[] _guid;
        [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.Default)]
        public byte[] guid
        {
            get => _guid;
            set => _guid = value;
        }

        private string _device_id = "";
        [ProtoMember(2, IsRequired = false, Name = "device_id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string device_id
        {
            get => _device_id;
            set => _device_id = value;
        }

        private string _name = "";
        [ProtoMember(3, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get => _name;
            set => _name = value;
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
