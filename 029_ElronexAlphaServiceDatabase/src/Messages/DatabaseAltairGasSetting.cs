/*
 * Defines the protobuf-net message for one gas sensor setting: its names, gas type, measuring
 * range, unit, gas number, decimals and a multiplier. Fields 1 and 2 are required and hold a
 * version and a string id. Fields 3 to 11 are optional and start at empty or zero. The Guid
 * property converts the string id to and from a System.Guid, creating one on first read, and an
 * extension slot keeps any fields this class does not declare.
 */
using System;
using System.ComponentModel;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaService.Database.Messages
{
    [global::ProtoBuf.ProtoContract(Name = @"DatabaseAltairGasSetting")]
    public partial class DatabaseAltairGasSetting : global::ProtoBuf.IExtensible
    {
        #region ProtoContract Default, do not change
        private int _version;
        /// <summary>
        /// IsRequired makes protobuf-net always write this field, even when it is zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// Starts as null; the Guid getter fills it in the first time it finds it null or empty.
        /// </summary>
        private string _id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }
        #endregion

        #region ProtoContract Messages
        private string _sensor_name = "";
        /// <summary>
        /// With [DefaultValue("")], protobuf-net skips the field while it equals "", and a reader
        /// that receives no such field keeps the initializer's "".
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"sensor_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string sensor_name
        {
            get { return _sensor_name; }
            set { _sensor_name = value; }
        }

        private string _short_name = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"short_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string short_name
        {
            get { return _short_name; }
            set { _short_name = value; }
        }

        private string _gas_type = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"gas_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string gas_type
        {
            get { return _gas_type; }
            set { _gas_type = value; }
        }

        private int _range_min;
        /// <summary>
        /// range_min and range_max default to 0 and are then left out of the encoded message, so a
        /// range of 0 to 0 cannot be told apart from an unset one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"range_min", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int range_min
        {
            get { return _range_min; }
            set { _range_min = value; }
        }

        private int _range_max;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"range_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int range_max
        {
            get { return _range_max; }
            set { _range_max = value; }
        }

        private string _gas_dimension = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"gas_dimension", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string gas_dimension
        {
            get { return _gas_dimension; }
            set { _gas_dimension = value; }
        }

        private int _gas_number;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"gas_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int gas_number
        {
            get { return _gas_number; }
            set { _gas_number = value; }
        }

        private int _decimals;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"decimals", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(0)]
        public int decimals
        {
            get { return _decimals; }
            set { _decimals = value; }
        }

        private double _multiplier;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"multiplier", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(0d)]
        public double multiplier
        {
            get { return _multiplier; }
            set { _multiplier = value; }
        }

        /// <summary>
        /// Reading Guid can change the message: an empty id is replaced by a new random GUID, so
        /// later reads return the same value and the id is then serialized. A non-empty id that is
        /// not GUID text makes the Guid constructor throw FormatException.
        /// </summary>
        public Guid Guid
        {
            get
            {
                if (string.IsNullOrEmpty(id))
                    id = System.Guid.NewGuid().ToString();

                return new Guid(id);
            }
            set
            {
                // Guid.ToString() writes the hyphenated "D" form, which the getter's Guid
                // constructor parses back.
                id = value.ToString();
            }
        }
        #endregion

        #region Extensible Object Storage
        /// <summary>
        /// Holds wire fields this class does not declare, so they are written back when the message
        /// is re-serialized.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        #endregion
    }
}
