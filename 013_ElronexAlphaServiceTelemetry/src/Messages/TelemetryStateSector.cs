/*
 * Describes one sector's state as a protobuf-net message: its identifier, its name, a version
 * number with the time it last changed, and lists of team and device references. The two nested
 * reference types have the same shape, a required identifier plus an index, and each offers a Guid
 * view. The Guid and VersionChangedAt properties are computed on read and are not serialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Elronex.AlphaService.Messages.Helper;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "TelemetryStateSector")]
    public class TelemetryStateSector : IExtensible
    {

        private byte[] _guid;
        [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.Default)]
        public byte[] guid
        {
            get => _guid;
            set => _guid = value;
        }

        private string _name = "";
        [ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get => _name;
            set => _name = value;
        }

        private long _version;
        /// <summary>
        /// version and version_changed_at both use ZigZag with a default of 0. A zero value is not
        /// written, and an absent field reads back as 0.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name = "version", DataFormat = DataFormat.ZigZag)]
        [DefaultValue(default(long))]
        public long version
        {
            get => _version;
            set => _version = value;
        }

        private long _version_changed_at;
        [ProtoMember(4, IsRequired = false, Name = "version_changed_at", DataFormat = DataFormat.ZigZag)]
        [DefaultValue(default(long))]
        public long version_changed_at
        {
            get => _version_changed_at;
            set => _version_changed_at = value;
        }

        /// <summary>
        /// Both lists are read-only references filled in place. Deserializing appends items, and an
        /// empty list is not written at all.
        /// </summary>
        private readonly List<TelemetrySectorTeam> _teams = new List<TelemetrySectorTeam>();
        [ProtoMember(5, Name = "teams", DataFormat = DataFormat.Default)]
        public List<TelemetrySectorTeam> teams => _teams;

        private readonly List<TelemetrySectorDevice> _devices = new List<TelemetrySectorDevice>();
        [ProtoMember(6, Name = "devices", DataFormat = DataFormat.Default)]
        public List<TelemetrySectorDevice> devices => _devices;

        [ProtoContract(Name = "TelemetrySectorTeam")]
        public class TelemetrySectorTeam : IExtensible
        {

            private byte[] _guid;
            [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.Default)]
            public byte[] guid
            {
                get => _guid;
                set => _guid = value;
            }

            private int _index = default(int);
            /// <summary>
            /// index defaults to 0 and is omitted when it equals 0. TwosComplement writes a
            /// negative int, for example -1, as a ten-byte varint.
            /// </summary>
            [ProtoMember(2, IsRequired = false, Name = "index", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue(default(int))]
            public int index
            {
                get => _index;
                set => _index = value;
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

            /// <summary>
            /// Throws if guid is null or not 16 bytes long, because new Guid accepts exactly 16
            /// bytes.
            /// </summary>
            public Guid Guid { get => new Guid(guid); }
        }
        [ProtoContract(Name = "TelemetrySectorDevice")]
        public class TelemetrySectorDevice : IExtensible
        {

            private byte[] _guid;
            [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.Default)]
            public byte[] guid
            {
                get => _guid;
                set => _guid = value;
            }

            private int _index = default(int);
            [ProtoMember(2, IsRequired = false, Name = "index", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue(default(int))]
            public int index
            {
                get => _index;
                set => _index = value;
            }

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

            public Guid Guid { get => new Guid(guid); }
        }
        /// <summary>
        /// Stores unknown fields read from the wire so that rewriting the sector keeps them. It is
        /// created only when requested.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        public Guid Guid { get => new Guid(guid); }
        /// <summary>
        /// Recomputed on every read through the ToDateTime extension from the helper namespace, so
        /// a default of 0 still goes through that conversion.
        /// </summary>
        public DateTime VersionChangedAt { get => version_changed_at.ToDateTime(); }
    }
}
