/*
 * Protobuf command that moves a set of ICM states from a source node to a target node.
 * TargetNodeId and SourceNodeId are Guid views over the byte fields, and the icms list travels as
 * repeated field 10.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elronex.AlphaService.Messages;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "CommandIcmTransfer")]
    public class CommandIcmTransfer : ITelemetryMessage, IExtensible
    {
        private byte[] _target_node_id;
        private byte[] _source_node_id;
        private IExtension extensionObject;

        public Guid TargetNodeId
        {
            get => new Guid(target_node_id);
            set => target_node_id = value.ToByteArray();
        }
        public Guid SourceNodeId
        {
            // source_node_id is optional, so this getter throws when the field was never set,
            // because new Guid rejects null.
            get => new Guid(source_node_id);
            set => source_node_id = value.ToByteArray();
        }

        [ProtoMember(1, IsRequired = true, Name = @"target_node_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] target_node_id
        {
            get => _target_node_id;
            set => _target_node_id = value;
        }

        [ProtoMember(2, IsRequired = false, Name = @"source_node_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] source_node_id
        {
            get => _source_node_id;
            set => _source_node_id = value;
        }
        

        /// <summary>
        /// Read-only and created up front, so icms is never null. protobuf-net fills it through
        /// Add, and deserializing into an existing instance appends to the items already there.
        /// </summary>
        private readonly List<TelemetryStateIcm> _icms = new List<TelemetryStateIcm>();

        [ProtoMember(10, Name = @"icms", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<TelemetryStateIcm> icms => _icms;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
