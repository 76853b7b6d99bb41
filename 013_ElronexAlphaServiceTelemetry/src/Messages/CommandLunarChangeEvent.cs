/*
 * Describes one field change on a Lunar station as an event kind plus paired old and new values in
 * string, long, guid-byte and double slots. AsNameChanged and AsTeamChanged pick the kind and fill
 * only the slots that kind uses. The untouched slots keep their defaults and are skipped when
 * protobuf-net writes the message. Instances go into CommandLunarChange.events, and OldGuid and
 * NewGuid turn the guid bytes back into nullable Guids.
 */
using System;
using System.ComponentModel;
using Elronex.AlphaService.Messages.Helper;
using ProtoBuf;


namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = @"CommandLunarChangeEvent")]
    public class CommandLunarChangeEvent : IExtensible
    {
        /// <summary>
        /// Delegates to AsStringChanged, storing both names unchanged; a null name stays null and
        /// is not written.
        /// </summary>
        public static CommandLunarChangeEvent AsNameChanged(string oldValue, string newValue)
        {
            return AsStringChanged(CommandLunarChangeEventType.LUNAR_CHANGE_NAME, oldValue, newValue);
        }

        /// <summary>
        /// Sets LUNAR_CHANGE_TEAM, then copies each team id and name only when it is present.
        /// </summary>
        public static CommandLunarChangeEvent AsTeamChanged(Guid? oldTeamId, string oldTeamName, Guid? newTeamId, string newTeamName)
        {
            var item = new CommandLunarChangeEvent()
            {
                @event = CommandLunarChangeEventType.LUNAR_CHANGE_TEAM
            };
                        
            // A null id leaves its slot null and unwritten; a present id is stored as its 16
            // ToByteArray bytes.
            if (oldTeamId.HasValue) item.old_value_guid = oldTeamId.Value.ToByteArray();
            if (newTeamId.HasValue) item.new_value_guid = newTeamId.Value.ToByteArray();

            // IsNullOrWhiteSpace treats null, "" and "  " alike, so such names leave the slot at
            // "". For example, a null old name with new name "Blue" writes only new_value_string.
            if (!string.IsNullOrWhiteSpace(oldTeamName)) item.old_value_string = oldTeamName;
            if (!string.IsNullOrWhiteSpace(newTeamName)) item.new_value_string = newTeamName;

            return item;
        }


        /// <summary>
        /// Fills only the string slots; the long, guid and double slots keep their defaults.
        /// </summary>
        private static CommandLunarChangeEvent AsStringChanged(CommandLunarChangeEventType eventType, string oldValue, string newValue)
        {
            return new CommandLunarChangeEvent()
            {
                @event = eventType, 
                old_value_string = oldValue, 
                new_value_string = newValue
            };
        }


        private CommandLunarChangeEventType _event;
        /// <summary>
        /// Equal to the DefaultValue LUNAR_CHANGE_NAME, the event is omitted from the output, so
        /// name changes carry no tag 1.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"event", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(CommandLunarChangeEventType.LUNAR_CHANGE_NAME)]
        public CommandLunarChangeEventType @event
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
        /// Tag layout matches CommandIcmChangeEvent: 10-11 strings, 20-21 longs, 30-31 guids, 40-41
        /// doubles.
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
        /// Not set by any factory here, only through the properties. ZigZag writes -2 as 3, so
        /// small negatives stay one byte.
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
        /// Receives the old team id bytes from AsTeamChanged; null stays out of the output.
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


        #region old value and new value as double
        /// <summary>
        /// Provide old value as double
        /// </summary>
        private double _old_value_double;
        /// <summary>
        /// Like the long slots, the double slots are set by no factory in this class.
        /// </summary>
        [ProtoMember(40, IsRequired = false, Name = @"old_value_double", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(double))]
        public double old_value_double
        {
            get { return _old_value_double; }
            set { _old_value_double = value; }
        }
        /// <summary>
        /// Provide new value as double
        /// </summary>
        private double _new_value_double;
        [ProtoMember(41, IsRequired = false, Name = @"new_value_double", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(double))]
        public double new_value_double
        {
            get { return _new_value_double; }
            set { _new_value_double = value; }
        }
        #endregion



        /// <summary>
        /// Computed on each access from old_value_guid through the ToNullableGuid helper; it has no
        /// ProtoMember and is never serialized.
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
        /// Keeps unknown wire fields for round trips.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
