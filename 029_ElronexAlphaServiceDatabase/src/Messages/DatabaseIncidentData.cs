/*
 * Defines the protobuf-net message for one incident as the database layer stores it: a required
 * id, start, end and incident number, followed by optional descriptive text fields and a date.
 * start, end and date are signed longs in ZigZag encoding. The IncidentStart, IncidentEnd and Date
 * properties convert them to and from DateTime through the ToDateTime and ToProtoBuf extensions.
 * Guid maps the string id to a System.Guid, Length derives the duration from start and end, and
 * the class is marked as an IDatabaseMessage.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Elronex.AlphaService.Messages.Helper;
using ProtoBuf;

namespace Elronex.AlphaService.Database.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"DatabaseIncidentData")]
	[DebuggerDisplay("ID = {id}, IncidentNumber = {incident_number}, Start = {IncidentStart}, End = {IncidentEnd}")]
	public partial class DatabaseIncidentData : global::ProtoBuf.IExtensible, IDatabaseMessage
	{
        #region ProtoContract Default, do not change
        /// <summary>
        /// Backing fields for the required members are grouped here; _date belongs to the optional
        /// field 52 further down.
        /// </summary>
        private string _id;
        private long _start;
        private long _end;
        private string _incident_number;
        private long _date;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get => _id;
            set => _id = value;
        }

        /// <summary>
        /// ZigZag encoding keeps negative values short on the wire. What the number means in time
        /// is set by the ToDateTime and ToProtoBuf helpers used below.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"start", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long start
        {
            get => _start;
            set => _start = value;
        }

        /// <summary>
        /// Length treats an end of 0 as an incident that has not ended.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"end", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public long end
        {
            get => _end;
            set => _end = value;
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"incident_number", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string incident_number
        {
            get => _incident_number;
            set => _incident_number = value;
        }
        #endregion

        #region ProtoContract Messages
        /// <summary>
        /// Each optional text field starts as "" and, because of [DefaultValue("")], is not written
        /// while it is empty.
        /// </summary>
        private string _command_center_number = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"command_center_number", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string command_center_number
        {
            get => _command_center_number;
            set => _command_center_number = value;
        }

        private string _section = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"section", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string section
        {
            get => _section;
            set => _section = value;
        }

        private string _alarm_keywords = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"alarm_keywords", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string alarm_keywords
        {
            get => _alarm_keywords;
            set => _alarm_keywords = value;
        }

        private string _zipcode = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"zipcode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string zipcode
        {
            get => _zipcode;
            set => _zipcode = value;
        }

        private string _location = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"location", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string location
        {
            get => _location;
            set => _location = value;
        }

        private string _address_name = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"address_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string address_name
        {
            get => _address_name;
            set => _address_name = value;
        }

        private string _address = "";
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"address", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string address
        {
            get => _address;
            set => _address = value;
        }

        private string _comments = "";
        /// <summary>
        /// Field numbers jump from 11 to 20 and from 20 to 50. A new field needs a number not
        /// already used here, because the number, not the name, identifies the field on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name = @"comments", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string comments
        {
            get => _comments;
            set => _comments = value;
        }

        private string _fdid = "";
        [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name = @"fdid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string fdid
        {
            get => _fdid;
            set => _fdid = value;
        }

        private string _state = "";
        [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string state
        {
            get => _state;
            set => _state = value;
        }

        /// <summary>
        /// The default of 0 means an unset date is left out when serializing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(52, IsRequired = false, Name = @"date", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [DefaultValue(default(long))]
        public long date
        {
            get => _date;
            set => _date = value;
        }

        private string _station = "";
        [global::ProtoBuf.ProtoMember(53, IsRequired = false, Name = @"station", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string station
        {
            get => _station;
            set => _station = value;
        }

        private string _exposure = "";
        [global::ProtoBuf.ProtoMember(54, IsRequired = false, Name = @"exposure", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string exposure
        {
            get => _exposure;
            set => _exposure = value;
        }
        #endregion

        #region Virtual members

        #region Guid

        /// <summary>
        /// As in the other messages, reading Guid when id is empty assigns a new random GUID to id,
        /// so a getter call changes what gets serialized. A malformed id throws FormatException.
        /// </summary>
        public Guid Guid
        {
            get
            {
                if (string.IsNullOrEmpty(id))
                    id = Guid.NewGuid().ToString();

                return new Guid(id);
            }
            set => id = value.ToString();
        }

        #endregion

        #region DateTime

        public DateTime IncidentStart
        {
            // These wrappers let callers work with DateTime, while the wire keeps the long form
            // produced by ToProtoBuf.
            get => start.ToDateTime();
            set => start = value.ToProtoBuf();
        }

        public DateTime IncidentEnd
        {
            get => end.ToDateTime();
            set => end = value.ToProtoBuf();
        }

        public DateTime Date
        {
            get => date.ToDateTime();
            set => date = value.ToProtoBuf();
        }

        #endregion

        #region TimeSpan

        /// <summary>
        /// Example: if end is still 0 and IncidentStart was 20 minutes ago, Length returns about 20
        /// minutes measured against the local clock, and the value grows on every read. Once end is
        /// set, Length is the fixed difference IncidentEnd minus IncidentStart.
        /// </summary>
        public TimeSpan Length => end == 0 ? DateTime.Now - IncidentStart : IncidentEnd - IncidentStart;

        #endregion

        #endregion

        #region ToString

        public override string ToString()
        {
            return $"DatabaseIncidentData - ID = {id}, IncidentNumber = {incident_number}";
        }

        #endregion

        #region Extensible Object Storage
        /// <summary>
        /// Keeps unknown wire fields so they survive a read and re-write of the message.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			=> Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		#endregion
	}
}
