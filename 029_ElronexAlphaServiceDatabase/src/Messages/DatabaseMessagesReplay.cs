/*
 * Protobuf messages for replaying recorded incidents and for reading and writing one incident's
 * data: a request and response that list incidents, start and stop commands for a replay, and get
 * and put pairs that carry a DatabaseIncidentData. Responses share one pattern: a required
 * succeeded flag, an optional error text that defaults to the empty string, and a payload. The
 * listing, start and stop messages implement IDatabaseMessage, while the incident data get and put
 * messages implement only IExtensible. Every class keeps fields it does not know in an extension
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Elronex.AlphaService.Messages.Helper;

using ProtoBuf;

namespace Elronex.AlphaService.Database.Messages
{
    /// <summary>
    /// Carries no fields; its type alone identifies the request, and the answer is a
    /// DatabaseReplayGetAllIncidentsResponse.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "DatabaseReplayGetAllIncidentsRequest")]
    public class DatabaseReplayGetAllIncidentsRequest : IDatabaseMessage, IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable]
    [ProtoContract(Name = "DatabaseReplayGetAllIncidentsResponse")]
    public class DatabaseReplayGetAllIncidentsResponse : IDatabaseMessage, IExtensible
    {
        /// <summary>
        /// Empty by default to match the DefaultValue on error, so an unset error is left out of
        /// the stream and reads back as empty.
        /// </summary>
        private string     _error = "";
        /// <summary>
        /// Getter-only list created once; the serializer adds to this instance, so data is never
        /// null and no incidents gives an empty list.
        /// </summary>
        private readonly List<DatabaseIncidentData> _data = new List<DatabaseIncidentData>();
        private bool       _succeeded;
        private IExtension extensionObject;

        /// <summary>
        /// Required, so false is written explicitly rather than being left out.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "succeeded", DataFormat = DataFormat.Default)]
        public bool succeeded
        {
            get => _succeeded;
            set => _succeeded = value;
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "error", DataFormat = DataFormat.Default)]
        public string error
        {
            get => _error;
            set => _error = value;
        }

        [ProtoMember(3, Name = @"data", DataFormat = DataFormat.Default)]
        public List<DatabaseIncidentData> data => _data;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable]
    [ProtoContract(Name = "DatabaseReplayStart")]
    public class DatabaseReplayStart : IDatabaseMessage, IExtensible
    {
        private float _acceleration;
        /// <summary>
        /// Incident id travels as a string and is turned into a Guid by the Guid property below.
        /// </summary>
        private string _incident_id;
        private long _start_from;
        private IExtension extensionObject;

        /// <summary>
        /// Parses incident_id with the Guid string constructor on every read, so a null id throws
        /// ArgumentNullException and a string not in a Guid format throws FormatException; it is
        /// not serialized.
        /// </summary>
        public Guid Guid => new Guid(incident_id);

        /// <summary>
        /// Derived from start_from through the shared ProtoBufExtensions helper on every read and
        /// not serialized itself, so the meaning of the raw number is defined by that helper.
        /// </summary>
        public DateTime Start => Elronex.AlphaService.Messages.Helper.ProtoBufExtensions.ToDateTime(start_from);

        [ProtoMember(1, IsRequired = true, Name = "incident_id", DataFormat = DataFormat.Default)]
        public string incident_id
        {
            get => _incident_id;
            set => _incident_id = value;
        }

        /// <summary>
        /// Optional with a default of 0, so a zero start_from is not written and a message without
        /// field 2 reads back as 0; ZigZag must match on both sides.
        /// </summary>
        [DefaultValue(0L)]
        [ProtoMember(2, IsRequired = false, Name = "start_from", DataFormat = DataFormat.ZigZag)]
        public long start_from
        {
            get => _start_from;
            set => _start_from = value;
        }

        /// <summary>
        /// Sent as a fixed four-byte float; because 0.0f is the default, an acceleration of zero is
        /// not written and cannot be told apart from a missing field.
        /// </summary>
        [DefaultValue(0.0f)]
        [ProtoMember(3, IsRequired = false, Name = "acceleration", DataFormat = DataFormat.FixedSize)]
        public float acceleration
        {
            get => _acceleration;
            set => _acceleration = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries no fields; the message type alone tells the receiver to stop the replay.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "DatabaseReplayStop")]
    public class DatabaseReplayStop : IDatabaseMessage, IExtensible
    {
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable]
    [ProtoContract(Name = "DatabaseIncidentDataGetRequest")]
    public class DatabaseIncidentDataGetRequest : IExtensible
    {
        /// <summary>
        /// Id of the incident whose data is requested, as a string; field 1 is required.
        /// </summary>
        private string _id;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.Default)]
        public string id
        {
            get => _id;
            set => _id = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable]
    [ProtoContract(Name = "DatabaseIncidentDataGetResponse")]
    public class DatabaseIncidentDataGetResponse : IExtensible
    {
        /// <summary>
        /// Payload of the answer; it stays null until set, while field 1 and field 2 report the
        /// outcome.
        /// </summary>
        private DatabaseIncidentData _data;
        private string     _error = "";
        private bool       _succeeded;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = "succeeded", DataFormat = DataFormat.Default)]
        public bool succeeded
        {
            get => _succeeded;
            set => _succeeded = value;
        }

        [DefaultValue("")]
        [ProtoMember(2, IsRequired = false, Name = "error", DataFormat = DataFormat.Default)]
        public string error
        {
            get => _error;
            set => _error = value;
        }

        /// <summary>
        /// Marked required in the contract, so a reader expects field 3 in every response.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = "data", DataFormat = DataFormat.Default)]
        public DatabaseIncidentData data
        {
            get => _data;
            set => _data = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable]
    [ProtoContract(Name = "DatabaseIncidentDataPutRequest")]
    public class DatabaseIncidentDataPutRequest : IExtensible
    {
        /// <summary>
        /// Incident data to store; the answer comes back as a DatabaseIncidentDataPutResponse.
        /// </summary>
        private DatabaseIncidentData _data;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = "data", DataFormat = DataFormat.Default)]
        public DatabaseIncidentData data
        {
            get => _data;
            set => _data = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Response to the put request; it has only the succeeded flag and the error text, no payload.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = "DatabaseIncidentDataPutResponse")]
    public class DatabaseIncidentDataPutResponse : IExtensible
    {
        private string     _error = "";
        private bool       _succeeded;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, Name = "succeeded", DataFormat = DataFormat.Default)]
        public bool succeeded
        {
            get => _succeeded;
            set => _succeeded = value;
        }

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
