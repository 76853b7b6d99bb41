/*
 * Carries an M1 tag configuration to write, as a protobuf-net message. It has optional
 * configuration, personnel, tally, tag_id bytes and CPS mode at fields 1 to 5. GetHashCode appends
 * chosen values to one string and hashes it, and Equals compares only those hashes. tag_id has a
 * Specified and ShouldSerialize pair, so protobuf-net writes it only when the array is non-null.
 */
using System.ComponentModel;
using System.Text;
using ProtoBuf;
using System.Xml.Serialization;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"M1TagConfigurationWriteRequest")]
    public class M1TagConfigurationWriteRequest : IM1Message, ITWN4Message, IExtensible
    {
        #region IM1Message Members
        #endregion
        #region Public Methods
        public bool Equals(M1TagConfigurationWriteRequest other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Equality rests on the two hash values, so only what GetHashCode appends decides the
            // result.
            return Equals(other.GetHashCode(), GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(M1TagConfigurationWriteRequest))
            {
                return false;
            }
            return Equals((M1TagConfigurationWriteRequest)obj);
        }
        #endregion
        #region Operators

        public static bool operator ==(M1TagConfigurationWriteRequest left, M1TagConfigurationWriteRequest right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(M1TagConfigurationWriteRequest left, M1TagConfigurationWriteRequest right)
        {
            return !Equals(left, right);
        }
        #endregion

        public override int GetHashCode()
        {
            var sb = new StringBuilder();

            // There is no result flag here, so the text starts with the configuration value. A
            // null nested object contributes nothing.
            if (configuration != null)
                sb.Append(configuration.PreferredBaseId);

            // The nine personnel values are appended in a fixed order with no separators.
            // Reordering them changes every hash.
            if (personnel != null)
            {
                sb.Append(personnel.FirefighterName);
                sb.Append(personnel.FirefighterTeamName);
                sb.Append(personnel.FirefighterBloodType);
                sb.Append(personnel.EmergencyContactName1);
                sb.Append(personnel.EmergencyContactName2);
                sb.Append(personnel.EmergencyContactAddress);
                sb.Append(personnel.EmergencyContactZipCode);
                sb.Append(personnel.EmergencyContactCity);
                sb.Append(personnel.EmergencyContactPhoneNumber);
            }

            if (tally != null)
                sb.Append(tally.SerialNumber);

            if (cpsMode != null)
            {
                sb.Append(cpsMode.CpsMode);
                sb.Append(cpsMode.Volume);
            }

            // tag_id is never appended, so two requests that differ only in tag_id hash alike and
            // compare equal.
            return (sb.ToString().GetHashCode());
        }

        #region Constructors

        public M1TagConfigurationWriteRequest() {
        }
        #endregion

        #region Properties

        private M1TagConfiguration _configuration;
        /// <summary>
        /// These field numbers are the wire contract. Changing one breaks exchange with any peer
        /// that uses the current numbering.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"configuration", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public M1TagConfiguration configuration
        {
            get { return _configuration; }
            set { _configuration = value; }
        }
        private M1TagPersonnel _personnel;
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"personnel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public M1TagPersonnel personnel
        {
            get { return _personnel; }
            set { _personnel = value; }
        }
        private M1TagTally _tally;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"tally", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public M1TagTally tally
        {
            get { return _tally; }
            set { _tally = value; }
        }
        /// <summary>
        /// Null marks the tag id as absent. tag_idSpecified reports it as set whenever the array is
        /// non-null, even when it is empty.
        /// </summary>
        private byte[] _tag_id;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"tag_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] tag_id
        {
            get { return _tag_id ?? null; }
            set { _tag_id = value; }
        }
        [XmlIgnore]
        public bool tag_idSpecified
        {
            get { return _tag_id != null; }
            // Acts only when the requested state differs from the current one; setting false on a
            // non-null array clears it to null.
            set { if (value == (_tag_id == null)) _tag_id = value ? tag_id : (byte[])null; }
        }
        /// <summary>
        /// protobuf-net consults ShouldSerializetag_id before writing field 4 and calls Resettag_id
        /// to clear it.
        /// </summary>
        private bool ShouldSerializetag_id() { return tag_idSpecified; }
        private void Resettag_id() { tag_idSpecified = false; }

        private TagCpsMode _cpsMode;
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"cpsMode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public TagCpsMode cpsMode
        {
            get { return _cpsMode; }
            set { _cpsMode = value; }
        }
        #endregion

        /// <summary>
        /// Unknown incoming fields are kept in this lazily created holder so they are written back
        /// out.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        private IExtension extensionObject;
    }
}
