/*
 * Protobuf messages for reading the change log of AlphaScout settings: a request with no fields,
 * and a response with a success flag, an error text and a list of DatabaseLogAlphaScout entries.
 * Each entry records a serial number, a time stored as DateTime ticks, the user, the setting name
 * and its old and new values. Every class keeps unknown fields in an extension object through
 * IExtensible, so they survive a read and write round trip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Elronex.AlphaService.Messages.Helper;
using ProtoBuf;

namespace Elronex.AlphaService.Database.Messages
{
    /// <summary>
    /// One change log entry; all six wire fields are marked required, so each of them is written on
    /// every entry.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "DatabaseLogAlphaScout")]
    [DebuggerDisplay("Setting = {name_of_setting}, OldValue = {old_value}, NewValue = {new_value}, User = {user}")]
    public class DatabaseLogAlphaScout : IExtensible
    {
        private string      _serial_number;
        private long        _timestamp;
        private string      _user;
        private string      _name_of_setting;
        private string      _old_value;
        private string      _new_value;
        private IExtension  extensionObject;

        /// <summary>
        /// Converts between DateTime and the raw tick count in timestamp; it has no ProtoMember, so
        /// only the ticks travel. The getter builds a DateTime of unspecified Kind, so a UTC or
        /// local Kind set here is not kept, and a tick count of 0 reads back as DateTime.MinValue.
        /// </summary>
        public DateTime Timestamp
        {
            get => new DateTime(timestamp);
            set => timestamp = value.Ticks;
        }

        [ProtoMember(1, IsRequired = true, Name = @"serial_number", DataFormat = DataFormat.Default)]
        public string serial_number
        {
            get => _serial_number;
            set => _serial_number = value;
        }

        /// <summary>
        /// ZigZag is part of the wire contract for field 2; a reader must decode the tick count
        /// with the same encoding or the value comes out wrong.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"timestamp", DataFormat = DataFormat.ZigZag)]
        public long timestamp
        {
            get => _timestamp;
            set => _timestamp = value;
        }

        [ProtoMember(3, IsRequired = true, Name = @"user", DataFormat = DataFormat.Default)]
        public string user
        {
            get => _user;
            set => _user = value;
        }

        [ProtoMember(4, IsRequired = true, Name = @"name_of_setting", DataFormat = DataFormat.Default)]
        public string name_of_setting
        {
            get => _name_of_setting;
            set => _name_of_setting = value;
        }

        [ProtoMember(5, IsRequired = true, Name = @"old_value", DataFormat = DataFormat.Default)]
        public string old_value
        {
            get => _old_value;
            set => _old_value = value;
        }

        [ProtoMember(6, IsRequired = true, Name = @"new_value", DataFormat = DataFormat.Default)]
        public string new_value
        {
            get => _new_value;
            set => _new_value = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// message to query logging entries.
    /// </summary>
    [ProtoContract(Name = "DatabaseLogGetAllAlphaScoutRequest")]
    [DebuggerDisplay("SerialNumber = {serial_number}")]
    public class DatabaseLogGetAllAlphaScoutRequest : IDatabaseMessage, IExtensible
    {
        /// <summary>
        /// Carries no fields; the message type alone tells the receiver what is asked, and the
        /// result comes back as a DatabaseLogGetAllAlphaScoutResponse.
        /// </summary>
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// response to the <see cref="DatabaseLogGetAllAlphaScoutRequest"/>
    ///
    /// will be send to the client that requests the log.
    /// </summary>
    [ProtoContract(Name = "DatabaseLogGetAllAlphaScoutResponse")]
    [DebuggerDisplay("Response = {response}")]
    public class DatabaseLogGetAllAlphaScoutResponse : IDatabaseMessage, IExtensible
    {
        /// <summary>
        /// Empty by default to match the DefaultValue on error, so a successful response without an
        /// error text does not write field 2.
        /// </summary>
        private string     _error = "";
        /// <summary>
        /// Getter-only list created once; the serializer fills this same instance, so logs is never
        /// null and an empty result is an empty list.
        /// </summary>
        private readonly List<DatabaseLogAlphaScout> _logs = new List<DatabaseLogAlphaScout>();
        /// <summary>
        /// Required field, so false is written explicitly and a reader can tell a failed query from
        /// one that returned no entries.
        /// </summary>
        private bool       _succeeded;
        private IExtension extensionObject;

        /// <summary>
        /// if the query request was successful.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "succeeded", DataFormat = DataFormat.Default)]
        public bool succeeded
        {
            get => _succeeded;
            set => _succeeded = value;
        }

        /// <summary>
        /// error text.
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "error", DataFormat = DataFormat.Default)]
        public string error
        {
            get => _error;
            set => _error = value;
        }

        /// <summary>
        /// list of database log items.
        /// </summary>
        [ProtoMember(3, Name = @"logs", DataFormat = DataFormat.Default)]
        public List<DatabaseLogAlphaScout> logs => _logs;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}
