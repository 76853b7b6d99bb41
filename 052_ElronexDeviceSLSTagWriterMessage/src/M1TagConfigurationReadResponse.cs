/*
 * Holds the reply to an M1 tag configuration read as a protobuf-net message. It has an optional
 * success flag and up to four nested objects for configuration, personnel, tally and CPS mode,
 * numbered 1 to 5 on the wire. Equality is not field by field: GetHashCode joins selected values
 * into one string and hashes it, and Equals compares only those hashes. The flag keeps a nullable
 * backing field so protobuf-net can tell an unset flag from false, through resultSpecified,
 * ShouldSerializeresult and Resetresult.
 */
using System.ComponentModel;
using System.Text;
using ProtoBuf;
using System.Xml.Serialization;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"M1TagConfigurationReadResponse")]
    public class M1TagConfigurationReadResponse : IM1Message, ITWN4Message, IExtensible
    {
        #region IM1Message Members
        #endregion
        #region Public Methods
        public bool Equals(M1TagConfigurationReadResponse other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Two responses are equal when their built strings hash alike, so any value
            // GetHashCode leaves out has no part in equality.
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
            if (obj.GetType() != typeof(M1TagConfigurationReadResponse))
            {
                return false;
            }
            return Equals((M1TagConfigurationReadResponse)obj);
        }

        public override int GetHashCode()
        {
            var sb = new StringBuilder();

            // The getter reads false when the flag is unset, so an unset flag and an explicit
            // false both append "False" and compare equal.
            sb.Append(result);

            // A null nested object appends nothing and adds no text to the hash.
            if(configuration != null)
                sb.Append(configuration.PreferredBaseId);

            // All nine personnel values are appended in a fixed order. Changing that order changes
            // every hash and so every equality result.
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

            // Hashes the joined text with string.GetHashCode. The values are appended one after
            // another with no separator.
            return (sb.ToString().GetHashCode());
        }
        #endregion
        #region Operators

        /// <summary>
        /// Both operators go through the static object.Equals, which handles null on either side
        /// before calling the virtual Equals.
        /// </summary>
        public static bool operator ==(M1TagConfigurationReadResponse left, M1TagConfigurationReadResponse right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(M1TagConfigurationReadResponse left, M1TagConfigurationReadResponse right)
        {
            return !Equals(left, right);
        }
        #endregion
        #region Constructors

        public M1TagConfigurationReadResponse() {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Null means the flag was never set; the result getter still reads false in that case.
        /// </summary>
        private bool? _result;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result ?? default(bool); }
            set { _result = value; }
        }
        [XmlIgnore]
        public bool resultSpecified
        {
            get { return _result != null; }
            // Acts only when the requested state differs from the current one. Setting true on an
            // unset flag stores false, the getter's default. Setting false on a set flag clears it
            // back to null.
            set { if (value == (_result == null)) _result = value ? result : (bool?)null; }
        }
        /// <summary>
        /// protobuf-net calls ShouldSerializeresult to decide whether to write field 1, and
        /// Resetresult to clear it. The flag therefore goes on the wire only when it is set.
        /// </summary>
        private bool ShouldSerializeresult() { return resultSpecified; }
        private void Resetresult() { resultSpecified = false; }

        private M1TagConfiguration _configuration;
        /// <summary>
        /// DefaultValue(null) with IsRequired false lets protobuf-net leave this member off the
        /// wire when it is null, and it reads back as null.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"configuration", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public M1TagConfiguration configuration
        {
            get { return _configuration; }
            set { _configuration = value; }
        }
        private M1TagPersonnel _personnel;
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"personnel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public M1TagPersonnel personnel
        {
            get { return _personnel; }
            set { _personnel = value; }
        }
        private M1TagTally _tally;
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"tally", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public M1TagTally tally
        {
            get { return _tally; }
            set { _tally = value; }
        }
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
        /// protobuf-net keeps fields it does not recognise in this lazily created object, so they
        /// survive a read and a rewrite.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        private IExtension extensionObject;
    }
}
