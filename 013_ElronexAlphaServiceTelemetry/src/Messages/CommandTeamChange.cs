/*
 * Describes a change set for one team: its id as bytes, the team name and a list of
 * CommandTeamChangeEvent items. Of builds the whole message in one call, copying any supplied
 * events into the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;


namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = @"CommandTeamChange")]
    public class CommandTeamChange : IExtensible
    {
        /// <summary>
        /// teamId is a non-nullable Guid, so guid always holds its 16 ToByteArray bytes. A null
        /// teamName stays null and is not written.
        /// </summary>
        public static CommandTeamChange Of(Guid teamId, string teamName, IEnumerable<CommandTeamChangeEvent> events = null) {
            var item = new CommandTeamChange()
            {
                guid = teamId.ToByteArray(),
                name = teamName
            };

            // With null events the list stays empty. Otherwise AddRange copies the items into the
            // owned list in enumeration order.
            if (events != null) item.events.AddRange(events);

            return item;
        }


        private byte[] _guid;
        [ProtoMember(1, IsRequired = false, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private string _name = "";
        [ProtoMember(2, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Read-only and never null; protobuf-net appends into this instance on read.
        /// </summary>
        private readonly List<CommandTeamChangeEvent> _events = new List<CommandTeamChangeEvent>();
        [ProtoMember(10, Name = @"events", DataFormat = DataFormat.Default)]
        public List<CommandTeamChangeEvent> events
        {
            get { return _events; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
