/*
 * Carries the ICM's identity and settings back as a protobuf-net message. It starts with the
 * request's three header fields, then adds identifiers, split firmware and software version
 * numbers, breathing minutes, three enum-typed settings and a feature bit set, each bound to a
 * fixed field number. Nested enums list the values those settings may take, and one of them adds
 * alias names that reuse the same numbers. Firmware and Software join the split major and minor
 * numbers into System.Version objects on first read. The int device_features is read bit by bit
 * through a Flags enum.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
#pragma warning disable CS1591

namespace Elronex.Device.AlphaBase.Messages
{
    /// <summary>
    /// Provides the Icm version and settings in response to an IcmSerialNumberAndSettingsRequest
    /// </summary>
    [ProtoContract(Name = @"IcmSerialNumberAndSettingsResponse")]
    public class IcmSerialNumberAndSettingsResponse : IAlphaBasePayloadMessage, IAlphaBaseMessageWithVcn, IAlphaBaseMessage, global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Only the four base members carry ProtoEnum attributes. The aliases below reuse their
        /// numbers, so on the wire they cannot be told apart from the base members.
        /// </summary>
        [ProtoContract(Name = @"cylinder_pressure")]
        public enum cylinder_pressure
        {
            [ProtoEnum(Name = @"low", Value = 0)]
            low = 0,
            [ProtoEnum(Name = @"medium", Value = 1)]
            medium = 1,
            [ProtoEnum(Name = @"high", Value = 2)]
            high = 2,
            [ProtoEnum(Name = @"high5500", Value = 3)]
            high5500 = 3,
            /// <summary>
            /// Short aliases, so setting cylinder_type to HP stores 2, exactly like high. ToString
            /// on an aliased value may give either name, so compare values, not strings.
            /// </summary>
            LP = low,
            MP = medium,
            HP = high,
            HPU = high5500,
            /// <summary>
            /// A second alias set with one name per base member: BERUF4500X2600, high5500 and HPU
            /// are all 3.
            /// </summary>
            BERUF3000X2600 = low,
            BERUF3500X2600 = medium,
            BERUF4500X2400 = high,
            BERUF4500X2600 = high5500,
        }

        /// <summary>
        /// Bits of device_features: accessories the telemetry adds to the ICM by itself.
        /// </summary>
        [Flags]
        public enum icm_automatic_addable_devices
        {
            /// <summary>
            /// Not a ProtoContract, because only the int device_features goes on the wire. Test a
            /// bit with (device_features &amp; (int)ADD_CHEMICAL_PROTECTION_SUITE) != 0. A value of
            /// 3 has both bits set, while 2 has only the second.
            /// </summary>
            ADD_TELEMETRY_INDIVIDUAL_CMD = 0x01,
            ADD_CHEMICAL_PROTECTION_SUITE = 0x02,
        }

        [ProtoContract(Name = @"tag_data_type")]
        public enum tag_data_type
        {
            [ProtoEnum(Name = @"name_and_position", Value = 0)]
            name_and_position = 0,
            [ProtoEnum(Name = @"name_only", Value = 1)]
            name_only = 1,
            [ProtoEnum(Name = @"position_only", Value = 2)]
            position_only = 2,
            [ProtoEnum(Name = @"none", Value = 3)]
            none = 3,
        }

        /// <summary>
        /// Travels in field 15 as its number, 0 to 3, with legacy (0) as the default.
        /// </summary>
        [ProtoContract(Name = @"tag_data_type")]
        public enum icm_device_type
        {
            [ProtoEnum(Name = @"legacy", Value = 0)]
            legacy = 0,
            [ProtoEnum(Name = @"g1_new_firmware", Value = 1)]
            g1_new_firmware = 1,
            [ProtoEnum(Name = @"m1", Value = 2)]
            m1 = 2,
            [ProtoEnum(Name = @"lunar", Value = 3)]
            lunar = 3,
        }

        /// <summary>
        /// The same header fields as the request, on the same field numbers 1 to 3.
        /// </summary>
        private int _vcn;
        private int _vcn_source;
        private bool _is_relayed;
        private int _icm_serial_number;
        private int _paired_alphamitter_id;
        private int _radiomodule_id;
        private int _preferred_basestation_id;
        /// <summary>
        /// Caches for the Firmware and Software properties. They are not serialized and stay null
        /// until those properties are first read.
        /// </summary>
        private Version _firmware;
        private Version _software;
        private int _firmware_major;
        private int _firmware_minor;
        private int _software_major;
        private int _software_minor;
        private int _minutes_breathing;
        private IcmSerialNumberAndSettingsResponse.cylinder_pressure _cylinder_type;
        private IcmSerialNumberAndSettingsResponse.tag_data_type _available_tag_data;
        private IcmSerialNumberAndSettingsResponse.icm_device_type _device_type;
        private int _device_features;

        #region Overrider for explicit property defaults

        /// <summary>
        /// Built from firmware_major and firmware_minor on the first read and then kept in
        /// _firmware, so every later read returns that same object. For example, major 2 and minor
        /// 5 give 2.5. System.Version throws ArgumentOutOfRangeException if either number is
        /// negative.
        /// </summary>
        public Version Firmware => _firmware ?? (_firmware = new Version(firmware_major, firmware_minor));

        /// <summary>
        /// Same scheme as Firmware, built from software_major and software_minor and cached in
        /// _software.
        /// </summary>
        public Version Software => _software ?? (_software = new Version(software_major, software_minor));

        #endregion Overrider for explicit property defaults

        /// <summary>
        /// The only required field in the response, written even when 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"vcn", DataFormat = DataFormat.TwosComplement)]
        public int vcn
        {
            get => _vcn;
            set => _vcn = value;
        }
        [ProtoMember(2, IsRequired = false, Name = @"vcn_source", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vcn_source
        {
            get => _vcn_source;
            set => _vcn_source = value;
        }
        [ProtoMember(3, IsRequired = false, Name = @"is_relayed", DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_relayed
        {
            get => _is_relayed;
            set => _is_relayed = value;
        }
        /// <summary>
        /// Every field from here on is optional with a DefaultValue. When writing, protobuf-net
        /// leaves out a value equal to that default. A reader then sees the default for any missing
        /// field, so 0 and absent cannot be told apart.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"icm_serial_number", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int icm_serial_number
        {
            get => _icm_serial_number;
            set => _icm_serial_number = value;
        }
        [ProtoMember(5, IsRequired = false, Name = @"paired_alphamitter_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int paired_alphamitter_id
        {
            get => _paired_alphamitter_id;
            set => _paired_alphamitter_id = value;
        }
        [ProtoMember(6, IsRequired = false, Name = @"radiomodule_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int radiomodule_id
        {
            get => _radiomodule_id;
            set => _radiomodule_id = value;
        }
        [ProtoMember(7, IsRequired = false, Name = @"preferred_basestation_id", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int preferred_basestation_id
        {
            get => _preferred_basestation_id;
            set => _preferred_basestation_id = value;
        }
        /// <summary>
        /// firmware_major and firmware_minor travel as separate fields 8 and 9, and only the
        /// Firmware property combines them.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name = @"firmware_major", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int firmware_major
        {
            get => _firmware_major;
            set => _firmware_major = value;
        }
        [ProtoMember(9, IsRequired = false, Name = @"firmware_minor", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int firmware_minor
        {
            get => _firmware_minor;
            set => _firmware_minor = value;
        }
        /// <summary>
        /// The software numbers use fields 10 and 11 and feed the Software property.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"software_major", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int software_major
        {
            get => _software_major;
            set => _software_major = value;
        }
        [ProtoMember(11, IsRequired = false, Name = @"software_minor", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int software_minor
        {
            get => _software_minor;
            set => _software_minor = value;
        }
        [ProtoMember(12, IsRequired = false, Name = @"minutes_breathing", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int minutes_breathing
        {
            get => _minutes_breathing;
            set => _minutes_breathing = value;
        }
        /// <summary>
        /// The default, low, is 0. So low or either of its aliases, LP and BERUF3000X2600, is not
        /// written at all.
        /// </summary>
        [ProtoMember(13, IsRequired = false, Name = @"cylinder_type", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(IcmSerialNumberAndSettingsResponse.cylinder_pressure.low)]
        public IcmSerialNumberAndSettingsResponse.cylinder_pressure cylinder_type
        {
            get => _cylinder_type;
            set => _cylinder_type = value;
        }
        /// <summary>
        /// The default, name_and_position, is 0 and is omitted on write. A missing field therefore
        /// reads as name_and_position, not none.
        /// </summary>
        [ProtoMember(14, IsRequired = false, Name = @"available_tag_data", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(IcmSerialNumberAndSettingsResponse.tag_data_type.name_and_position)]
        public IcmSerialNumberAndSettingsResponse.tag_data_type available_tag_data
        {
            get => _available_tag_data;
            set => _available_tag_data = value;
        }
        /// <summary>
        /// The default, legacy, is 0, so a response without field 15 reads as legacy.
        /// </summary>
        [ProtoMember(15, IsRequired = false, Name = @"device_type", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(IcmSerialNumberAndSettingsResponse.icm_device_type.legacy)]
        public IcmSerialNumberAndSettingsResponse.icm_device_type device_type
        {
            get => _device_type;
            set => _device_type = value;
        }
        /// <summary>
        /// Holds the bits named by icm_automatic_addable_devices. The value 0, with no bits set, is
        /// the default and is not written.
        /// </summary>
        [ProtoMember(16, IsRequired = false, Name = @"device_features", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int device_features
        {
            get => _device_features;
            set => _device_features = value;
        }
        /// <summary>
        /// Keeps fields this contract does not declare so they survive a read and re-write. It is
        /// created only when GetExtensionObject is asked to create it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
