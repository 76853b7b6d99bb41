/*
 * Describes a batch of sector changes: full sector states in field 1 and the raw identifiers of
 * removed sectors in field 2. RemovedSectorIds presents those identifiers as Guids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "TelemetryStateSectors")]
    public class TelemetryStateSectors : IExtensible
    {

        private readonly List<TelemetryStateSector> _sectors = new List<TelemetryStateSector>();
        [ProtoMember(1, Name = "sectors", DataFormat = DataFormat.Default)]
        public List<TelemetryStateSector> sectors => _sectors;

        private readonly List<byte[]> _removed_ids = new List<byte[]>();
        [ProtoMember(2, Name = "removed_ids", DataFormat = DataFormat.Default)]
        public List<byte[]> removed_ids => _removed_ids;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// Evaluated lazily, so each enumeration converts the bytes again. An entry that is null or
        /// not 16 bytes throws only when enumeration reaches it, not when the property is read.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Guid> RemovedSectorIds => removed_ids.Select(removedId => new Guid(removedId));
    }
}
