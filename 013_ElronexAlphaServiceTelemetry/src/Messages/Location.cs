/*
 * Protobuf GNSS position report: signed coordinates and accuracy, unsigned radii, a validity flag,
 * HDOP, a satellite count, a fix time and a quality indicator. Every field is optional with a
 * zero-like default. protobuf-net does not write a field whose value equals its DefaultValue, so a
 * sparse fix produces a short message. DeviceSerialNumber has no ProtoMember and is not mapped to
 * the wire by attribute.
 */
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "Location")]
    public class Location : ITelemetryMessage, IExtensible
    {
        private int _longitude;
        private int _latitude;
        private int _accuracy;
        private uint _accuracy_radius;
        private uint _cellular_assist_accuracy_radius;
        private bool _valid;
        private uint _hdop;
        private uint _sats_in_use;
        private long _fix_time;
        private GnssGpsQualityIndicators _gnss_gps_quality_indicator;
        private IExtension extensionObject;

        public string DeviceSerialNumber { get; set; }

        /// <summary>
        /// ZigZag maps signed values to small unsigned varints, so negative coordinates stay short:
        /// -1 encodes as 1, 1 as 2 and -5 as 9.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"longitude", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [DefaultValue(0)]
        public int longitude
        {
            get => _longitude;
            set => _longitude = value;
        }

        /// <summary>
        /// A latitude of exactly 0 equals the default and is left off the wire; an absent field
        /// reads back as 0.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name = @"latitude", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [DefaultValue(0)]
        public int latitude
        {
            get => _latitude;
            set => _latitude = value;
        }

        [ProtoMember(3, IsRequired = false, Name = @"accuracy", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [DefaultValue(0)]
        public int accuracy
        {
            get => _accuracy;
            set => _accuracy = value;
        }

        /// <summary>
        /// FixedSize writes this uint as four bytes whenever it is written, whatever its size,
        /// instead of as a varint.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name = @"accuracy_radius", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(uint))]
        public uint accuracy_radius
        {
            get => _accuracy_radius;
            set => _accuracy_radius = value;
        }

        [ProtoMember(5, IsRequired = false, Name = @"cellular_assist_accuracy_radius", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint cellular_assist_accuracy_radius
        {
            get => _cellular_assist_accuracy_radius;
            set => _cellular_assist_accuracy_radius = value;
        }

        /// <summary>
        /// False is the default and is not written, so an invalid fix sends no valid field at all
        /// and reads back as false.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"valid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool valid
        {
            get => _valid;
            set => _valid = value;
        }

        [ProtoMember(7, IsRequired = false, Name = @"hdop", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [DefaultValue(default(uint))]
        public uint hdop
        {
            get => _hdop;
            set => _hdop = value;
        }

        [ProtoMember(8, IsRequired = false, Name = @"sats_in_use", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint sats_in_use
        {
            get => _sats_in_use;
            set => _sats_in_use = value;
        }

        /// <summary>
        /// Plain varint encoding; a negative fix time would take ten bytes.
        /// </summary>
        [ProtoMember(9, IsRequired = false, Name = @"fix_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long fix_time
        {
            get => _fix_time;
            set => _fix_time = value;
        }

        /// <summary>
        /// GNSS_GPS_FIX_UNSPECIFIED is the default, so that value is never written and an absent
        /// field reads back as it.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name = @"gnss_gps_quality_indicator", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(GnssGpsQualityIndicators.GNSS_GPS_FIX_UNSPECIFIED)]
        public GnssGpsQualityIndicators gnss_gps_quality_indicator
        {
            get => _gnss_gps_quality_indicator;
            set => _gnss_gps_quality_indicator = value;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
