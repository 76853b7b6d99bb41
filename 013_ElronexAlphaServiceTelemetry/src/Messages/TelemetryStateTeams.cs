/*
 * Describes a batch of team changes: full team states in field 1 and removed team identifiers in
 * field 2. Both are lists filled in place during deserialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "TelemetryStateTeams")]
    public class TelemetryStateTeams : IExtensible
    {

        private readonly List<TelemetryStateTeam> _teams = new List<TelemetryStateTeam>();
        [ProtoMember(1, Name = "teams", DataFormat = DataFormat.Default)]
        public List<TelemetryStateTeam> teams => _teams;

        private readonly List<byte[]> _removed_ids = new List<byte[]>();
        [ProtoMember(2, Name = "removed_ids", DataFormat = DataFormat.Default)]
        public List<byte[]> removed_ids => _removed_ids;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        /// <summary>
        /// Converts lazily with Select, so a malformed entry throws during enumeration. Later
        /// enumerations see any changes made to removed_ids.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Guid> RemovedTeamIds => removed_ids.Select(removedId => new Guid(removedId));
    }
}
