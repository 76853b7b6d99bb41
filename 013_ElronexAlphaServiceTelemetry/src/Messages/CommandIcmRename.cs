/*
 * Describes a protobuf-net command message with a required identifier in field 1 and an optional
 * name in field 3. Id reads and writes those identifier bytes as a Guid.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "CommandIcmRename")]
    public class CommandIcmRename : ITelemetryMessage, IExtensible
    {
		public System.Guid Id { get => new Guid(id); set => id = value.ToByteArray(); }

		private byte[] _id;
        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.Default)]
        public byte[] id {
            get => _id;
            set => _id = value;
        }

        private string _name = "";
        /// <summary>
        /// An empty name matches the DefaultValue and is not written. A receiver therefore cannot
        /// tell an empty name from an absent one.
        /// </summary>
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
