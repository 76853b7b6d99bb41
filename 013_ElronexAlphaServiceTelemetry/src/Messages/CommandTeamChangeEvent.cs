/*
 * Describes one change to a team as an event kind plus old and new values held in string, long or
 * guid slots. Five public factories cover name, mission, order, location and description changes,
 * and all of them go through AsStringChanged, filling only the string slots. The long and guid
 * slots, and the OldGuid and NewGuid views over the guid bytes, exist, but no factory here sets
 * them. Instances go into CommandTeamChange.events, either directly or through
 * CommandTeamChange.Of.
 */
using System;
using System.ComponentModel;
using Elronex.AlphaService.Messages.Helper;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = @"CommandTeamChangeEvent")]
    public class CommandTeamChangeEvent : IExtensible
    {
        /// <summary>
        /// The five factories differ only in the event kind; both strings are stored as passed,
        /// null included.
        /// </summary>
        public static CommandTeamChangeEvent AsNameChanged(string oldValue, string newValue)
        {
            return AsStringChanged(CommandTeamChangeEventType.TEAM_CHANGE_NAME, oldValue, newValue);
        }

        public static CommandTeamChangeEvent AsMissionChanged(string oldValue, string newValue)
        {
            return AsStringChanged(CommandTeamChangeEventType.TEAM_CHANGE_MISSION, oldValue, newValue);
        }

        public static CommandTeamChangeEvent AsOrderChanged(string oldValue, string newValue)
        {
            return AsStringChanged(CommandTeamChangeEventType.TEAM_CHANGE_ORDER, oldValue, newValue);
        }

        public static CommandTeamChangeEvent AsLocationChanged(string oldValue, string newValue)
        {
            return AsStringChanged(CommandTeamChangeEventType.TEAM_CHANGE_LOCATION, oldValue, newValue);
        }

        public static CommandTeamChangeEvent AsDescriptionChanged(string oldValue, string newValue)
        {
            return AsStringChanged(CommandTeamChangeEventType.TEAM_CHANGE_DESCRIPTION, oldValue, newValue);
        }

        /// <summary>
        /// A null string is kept as null and skipped on write, while "" equals the DefaultValue and
        /// is skipped too. Either way, a reader whose constructor sets "" sees "".
        /// </summary>
        private static CommandTeamChangeEvent AsStringChanged(CommandTeamChangeEventType eventType, string oldValue, string newValue)
        {
            return new CommandTeamChangeEvent()
            {
                @event = eventType, 
                old_value_string = oldValue, 
                new_value_string = newValue
            };
        }


        private CommandTeamChangeEventType _event;
        /// <summary>
        /// The DefaultValue is TEAM_CHANGE_NEW, a kind no factory here produces; an event equal to
        /// it is omitted from the output.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"event", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(CommandTeamChangeEventType.TEAM_CHANGE_NEW)]
        public CommandTeamChangeEventType @event
        {
            get { return _event; }
            set { _event = value; }
        }
        

        #region old value and new value as string!
        /// <summary>
        /// Provide old value as string
        /// </summary>
        private string _old_value_string = "";
        /// <summary>
        /// Same tag layout as the ICM and Lunar events, but this class has no double slots at
        /// 40-41.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"old_value_string", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string old_value_string
        {
            get { return _old_value_string; }
            set { _old_value_string = value; }
        }
        /// <summary>
        /// Provide new value as string
        /// </summary>
        private string _new_value_string = "";
        [ProtoMember(11, IsRequired = false, Name = @"new_value_string", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string new_value_string
        {
            get { return _new_value_string; }
            set { _new_value_string = value; }
        }
        #endregion

        #region old value and new value as int (long)
        /// <summary>
        /// Provide old value as int (long)
        /// </summary>
        private long _old_value_int;
        /// <summary>
        /// ZigZag writes -2 as 3; no factory sets these slots.
        /// </summary>
        [ProtoMember(20, IsRequired = false, Name = @"old_value_int", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [DefaultValue(default(long))]
        public long old_value_int
        {
            get { return _old_value_int; }
            set { _old_value_int = value; }
        }
        /// <summary>
        /// Provide new value as int (long)
        /// </summary>
        private long _new_value_int;
        [ProtoMember(21, IsRequired = false, Name = @"new_value_int", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [DefaultValue(default(long))]
        public long new_value_int
        {
            get { return _new_value_int; }
            set { _new_value_int = value; }
        }
        #endregion

        #region old value and new value as guid
        /// <summary>
        /// Provide old value as guid
        /// </summary>
        private byte[] _old_value_guid;
        /// <summary>
        /// Set only through the property; null is not written.
        /// </summary>
        [ProtoMember(30, IsRequired = false, Name = @"old_value_guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] old_value_guid
        {
            get { return _old_value_guid; }
            set { _old_value_guid = value; }
        }
        /// <summary>
        /// Provide new value as guid
        /// </summary>
        private byte[] _new_value_guid;
        [ProtoMember(31, IsRequired = false, Name = @"new_value_guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public byte[] new_value_guid
        {
            get { return _new_value_guid; }
            set { _new_value_guid = value; }
        }
        #endregion



        /// <summary>
        /// Computed on each access from old_value_guid through ToNullableGuid; it has no
        /// ProtoMember and is not serialized.
        /// </summary>
        public Guid? OldGuid
        {
            get { return this.old_value_guid.ToNullableGuid(); }
        }
        /// <summary>
        /// The same view over new_value_guid.
        /// </summary>
        public Guid? NewGuid
        {
            get { return this.new_value_guid.ToNullableGuid(); }
        }


        /// <summary>
        /// Keeps unknown wire fields so they survive re-serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
