/*
 * Protobuf message pair for writing log entries: the request carries a list of DatabaseLog items
 * and the response reports a success flag and an error text. Both classes implement IExtensible,
 * so fields this contract does not know are kept in an extension object while a message is read
 * and can be written out again.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Elronex.AlphaService.Messages.Helper;
using ProtoBuf;

namespace Elronex.AlphaService.Database.Messages
{
    /// <summary>
    /// message to add logging entries.
    /// </summary>
    [ProtoContract(Name = "DatabaseLogAddRequest")]
    public class DatabaseLogAddRequest : IDatabaseMessage, IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Created once and exposed without a setter; the serializer adds the read items to this
        /// existing list, so log is never null, even for an empty request.
        /// </summary>
        private readonly List<DatabaseLog> _log = new List<DatabaseLog>();

        [ProtoMember(1, Name = @"log", DataFormat = DataFormat.Default)] public List<DatabaseLog> log => _log;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// response to the <see cref="DatabaseLogAddRequest"/>
    ///
    /// will be send to the client that requests the log.
    /// </summary>
    [ProtoContract(Name = "DatabaseLogAddResponse")]
    [DebuggerDisplay("Response = {response}")]
    public class DatabaseLogAddResponse : IDatabaseMessage, IExtensible
    {
        /// <summary>
        /// Starts as the empty string, matching the DefaultValue on error, so an unset error is not
        /// written to the stream and reads back as empty.
        /// </summary>
        private string     _error = "";
        /// <summary>
        /// succeeded is marked required, so it is written on every message, including when it is
        /// false.
        /// </summary>
        private bool       _succeeded;
        private IExtension extensionObject;

        /// <summary>
        /// if the write request was successful.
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
