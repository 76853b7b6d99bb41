/*
 * Holds a record of nine optional text fields as a protobuf-net contract, numbered 1 to 9 in
 * declaration order. Each field keeps null apart from an empty string. The getter hides the
 * difference by returning an empty string for null, while the matching Specified property,
 * ShouldSerialize method and Reset method expose and control it. Serializers that follow these
 * naming conventions write a field only when its backing string is not null, so a stored empty
 * string is still sent. Unknown protobuf fields are kept in an extension object.
 */
using ProtoBuf;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"M1TagPersonnel")]
    public class M1TagPersonnel : IExtensible
    {
        /// <summary>
        /// Backing strings start as null, which marks a field as unset; an empty string counts as a
        /// set value.
        /// </summary>
        private string _FirefighterName;
        private string _FirefighterTeamName;
        private string _FirefighterBloodType;
        private string _EmergencyContactName1;
        private string _EmergencyContactName2;
        private string _EmergencyContactAddress;
        private string _EmergencyContactZipCode;
        private string _EmergencyContactCity;
        private string _EmergencyContactPhoneNumber;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"FirefighterName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string FirefighterName
        {
            // Callers never get null here, so an empty result does not tell whether the field was
            // set; the Specified flag does.
            get { return _FirefighterName ?? ""; }
            // Assigning null unsets the field again; assigning an empty string marks it set.
            set { _FirefighterName = value; }
        }
        /// <summary>
        /// XmlIgnore keeps the flag itself from being written as an element of its own.
        /// </summary>
        [XmlIgnore]
        public bool FirefighterNameSpecified
        {
            get { return _FirefighterName != null; }
            // Changes the field only when the request differs from the current state. Setting true
            // on a null field stores the getter's empty string, and setting false on a set field
            // stores null. With the field holding "abc", setting true leaves "abc" in place.
            set { if (value == (_FirefighterName == null)) _FirefighterName = value ? FirefighterName : (string)null; }
        }
        /// <summary>
        /// Serializers that support the ShouldSerialize convention find this by name and skip the
        /// field while it is null.
        /// </summary>
        private bool ShouldSerializeFirefighterName() { return FirefighterNameSpecified; }
        /// <summary>
        /// Reset hook for the same convention; it clears the field back to null through the
        /// Specified setter.
        /// </summary>
        private void ResetFirefighterName() { FirefighterNameSpecified = false; }

        /// <summary>
        /// Field 2 keeps the same null-versus-empty rules as field 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"FirefighterTeamName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string FirefighterTeamName
        {
            get { return _FirefighterTeamName ?? ""; }
            set { _FirefighterTeamName = value; }
        }
        [XmlIgnore]
        public bool FirefighterTeamNameSpecified
        {
            get { return _FirefighterTeamName != null; }
            set { if (value == (_FirefighterTeamName == null)) _FirefighterTeamName = value ? FirefighterTeamName : (string)null; }
        }
        private bool ShouldSerializeFirefighterTeamName() { return FirefighterTeamNameSpecified; }
        private void ResetFirefighterTeamName() { FirefighterTeamNameSpecified = false; }

        /// <summary>
        /// Field 3; a null stored here is read back as an empty string and is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"FirefighterBloodType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string FirefighterBloodType
        {
            get { return _FirefighterBloodType ?? ""; }
            set { _FirefighterBloodType = value; }
        }
        [XmlIgnore]
        public bool FirefighterBloodTypeSpecified
        {
            get { return _FirefighterBloodType != null; }
            set { if (value == (_FirefighterBloodType == null)) _FirefighterBloodType = value ? FirefighterBloodType : (string)null; }
        }
        private bool ShouldSerializeFirefighterBloodType() { return FirefighterBloodTypeSpecified; }
        private void ResetFirefighterBloodType() { FirefighterBloodTypeSpecified = false; }

        /// <summary>
        /// Field 4; setting its Specified flag to true on an unset value stores an empty string.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"EmergencyContactName1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string EmergencyContactName1
        {
            get { return _EmergencyContactName1 ?? ""; }
            set { _EmergencyContactName1 = value; }
        }
        [XmlIgnore]
        public bool EmergencyContactName1Specified
        {
            get { return _EmergencyContactName1 != null; }
            set { if (value == (_EmergencyContactName1 == null)) _EmergencyContactName1 = value ? EmergencyContactName1 : (string)null; }
        }
        private bool ShouldSerializeEmergencyContactName1() { return EmergencyContactName1Specified; }
        private void ResetEmergencyContactName1() { EmergencyContactName1Specified = false; }

        /// <summary>
        /// Field 5; setting its Specified flag to false drops any stored text.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"EmergencyContactName2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string EmergencyContactName2
        {
            get { return _EmergencyContactName2 ?? ""; }
            set { _EmergencyContactName2 = value; }
        }
        [XmlIgnore]
        public bool EmergencyContactName2Specified
        {
            get { return _EmergencyContactName2 != null; }
            set { if (value == (_EmergencyContactName2 == null)) _EmergencyContactName2 = value ? EmergencyContactName2 : (string)null; }
        }
        private bool ShouldSerializeEmergencyContactName2() { return EmergencyContactName2Specified; }
        private void ResetEmergencyContactName2() { EmergencyContactName2Specified = false; }

        /// <summary>
        /// Field 6, with the same getter, flag and hook rules as the fields above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"EmergencyContactAddress", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string EmergencyContactAddress
        {
            get { return _EmergencyContactAddress ?? ""; }
            set { _EmergencyContactAddress = value; }
        }
        [XmlIgnore]
        public bool EmergencyContactAddressSpecified
        {
            get { return _EmergencyContactAddress != null; }
            set { if (value == (_EmergencyContactAddress == null)) _EmergencyContactAddress = value ? EmergencyContactAddress : (string)null; }
        }
        private bool ShouldSerializeEmergencyContactAddress() { return EmergencyContactAddressSpecified; }
        private void ResetEmergencyContactAddress() { EmergencyContactAddressSpecified = false; }

        /// <summary>
        /// Field 7 is held as text, so any leading zeros in the value are kept.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"EmergencyContactZipCode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string EmergencyContactZipCode
        {
            get { return _EmergencyContactZipCode ?? ""; }
            set { _EmergencyContactZipCode = value; }
        }
        [XmlIgnore]
        public bool EmergencyContactZipCodeSpecified
        {
            get { return _EmergencyContactZipCode != null; }
            set { if (value == (_EmergencyContactZipCode == null)) _EmergencyContactZipCode = value ? EmergencyContactZipCode : (string)null; }
        }
        private bool ShouldSerializeEmergencyContactZipCode() { return EmergencyContactZipCodeSpecified; }
        private void ResetEmergencyContactZipCode() { EmergencyContactZipCodeSpecified = false; }

        /// <summary>
        /// Field 8, unset until a non-null string is assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"EmergencyContactCity", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string EmergencyContactCity
        {
            get { return _EmergencyContactCity ?? ""; }
            set { _EmergencyContactCity = value; }
        }
        [XmlIgnore]
        public bool EmergencyContactCitySpecified
        {
            get { return _EmergencyContactCity != null; }
            set { if (value == (_EmergencyContactCity == null)) _EmergencyContactCity = value ? EmergencyContactCity : (string)null; }
        }
        private bool ShouldSerializeEmergencyContactCity() { return EmergencyContactCitySpecified; }
        private void ResetEmergencyContactCity() { EmergencyContactCitySpecified = false; }

        /// <summary>
        /// Field 9, held as text like the rest, so no number format is enforced.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"EmergencyContactPhoneNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string EmergencyContactPhoneNumber
        {
            get { return _EmergencyContactPhoneNumber ?? ""; }
            set { _EmergencyContactPhoneNumber = value; }
        }
        [XmlIgnore]
        public bool EmergencyContactPhoneNumberSpecified
        {
            get { return _EmergencyContactPhoneNumber != null; }
            set { if (value == (_EmergencyContactPhoneNumber == null)) _EmergencyContactPhoneNumber = value ? EmergencyContactPhoneNumber : (string)null; }
        }
        private bool ShouldSerializeEmergencyContactPhoneNumber() { return EmergencyContactPhoneNumberSpecified; }
        private void ResetEmergencyContactPhoneNumber() { EmergencyContactPhoneNumberSpecified = false; }

        /// <summary>
        /// Holds protobuf fields outside numbers 1 to 9 from a decoded message, created only on
        /// request.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
