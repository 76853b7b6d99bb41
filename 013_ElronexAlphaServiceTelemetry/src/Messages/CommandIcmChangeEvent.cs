/*
 * Describes one field change on an ICM as an event kind plus paired old and new values, with
 * separate slots for strings, longs, guid bytes and doubles. The static factories pick the kind
 * and fill only the slots that kind needs. Every other slot stays at its default and is left out
 * when protobuf-net writes the message. Instances are collected in CommandIcmChange.events, and
 * OldGuid and NewGuid read the guid byte slots back as nullable Guids.
 */
using System;
using System.ComponentModel;
using Elronex.AlphaService.Messages.Helper;
using ProtoBuf;


namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = @"CommandIcmChangeEvent")]
    public class CommandIcmChangeEvent : IExtensible
    {
        /// <summary>
        /// Both values go into the string slots unchanged, so a null argument stays null and that
        /// slot is not written.
        /// </summary>
        public static CommandIcmChangeEvent AsNameChanged(string oldValue, string newValue)
        {
            return AsStringChanged(CommandIcmChangeEventType.ICM_CHANGE_NAME, oldValue, newValue);
        }

        /// <summary>
        /// Fills the guid slots from the team ids and the string slots from the team names, each
        /// only when a value is present.
        /// </summary>
        public static CommandIcmChangeEvent AsTeamChanged(Guid? oldTeamId, string oldTeamName, Guid? newTeamId, string newTeamName)
        {
            var item = new CommandIcmChangeEvent()
            {
                @event = CommandIcmChangeEventType.ICM_CHANGE_TEAM
            };

            // A null id leaves its slot null, so it is not written; a present id becomes its
            // 16-byte Guid.ToByteArray form.
            if (oldTeamId.HasValue) item.old_value_guid = oldTeamId.Value.ToByteArray();
            if (newTeamId.HasValue) item.new_value_guid = newTeamId.Value.ToByteArray();

            // Null, empty or whitespace names are skipped and the slot keeps "". For example,
            // oldTeamName "  " with newTeamName "Red" leaves old_value_string as "" (not written)
            // and sets new_value_string to "Red".
            if (!string.IsNullOrWhiteSpace(oldTeamName)) item.old_value_string = oldTeamName;
            if (!string.IsNullOrWhiteSpace(newTeamName)) item.new_value_string = newTeamName;

            return item;
        }


        /// <summary>
        /// Shared by the string-valued factories; it sets no long, guid or double slot.
        /// </summary>
        private static CommandIcmChangeEvent AsStringChanged(CommandIcmChangeEventType eventType, string oldValue, string newValue)
        {
            return new CommandIcmChangeEvent()
            {
                @event = eventType, 
                old_value_string = oldValue, 
                new_value_string = newValue
            };
        }


        private CommandIcmChangeEventType _event;
        /// <summary>
        /// protobuf-net omits the event when it equals ICM_CHANGE_NAME, the DefaultValue, so
        /// name-change events carry no tag 1 on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"event", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(CommandIcmChangeEventType.ICM_CHANGE_NAME)]
        public CommandIcmChangeEventType @event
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
        /// Tags are grouped by value type: 10-11 strings, 20-21 longs, 30-31 guids, 40-41 doubles.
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
        /// No factory in this class sets the long slots; they are filled only through the
        /// properties. ZigZag keeps negative numbers short, for example -3 is written as 5.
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
        /// AsTeamChanged stores the old team id here in ToByteArray form; null means no id and is
        /// not written.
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
        /// As with the long slots, no factory here sets the double slots.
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
        /// A read-only view of old_value_guid as a Guid?, computed through the ToNullableGuid
        /// helper on each access. It has no ProtoMember, so it is never serialized.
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
