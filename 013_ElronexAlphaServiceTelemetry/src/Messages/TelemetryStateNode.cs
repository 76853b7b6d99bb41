/*
 * Describes a node's state snapshot as a protobuf-net message tree. The node holds an identifier,
 * a sequence number, a name, a list of base-station states, a start time and three optional
 * sub-messages. The nested view-state message records the view type plus four lists of referenced
 * identifiers, each list using its own small message type. Each class keeps unknown fields through
 * IExtensible, and the Guid properties are read-only conversions from the raw bytes rather than
 * serialized members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaService.Telemetry.Messages
{
    [ProtoContract(Name = "TelemetryStateNode")]
    public class TelemetryStateNode : IExtensible
    {

        private byte[] _guid;
        [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.Default)]
        public byte[] guid
        {
            get => _guid;
            set => _guid = value;
        }

        private ulong _sequential_number;
        /// <summary>
        /// This field is required, so it is written even when 0. TwosComplement gives a plain
        /// varint, so a value above long.MaxValue takes the full ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "sequential_number", DataFormat = DataFormat.TwosComplement)]
        public ulong sequential_number
        {
            get => _sequential_number;
            set => _sequential_number = value;
        }

        private string _name = "";
        [ProtoMember(3, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get => _name;
            set => _name = value;
        }

        /// <summary>
        /// The list is created once and never replaced. protobuf-net fills it by adding items, so
        /// deserializing into an existing instance appends to the current contents. An empty list
        /// writes nothing.
        /// </summary>
        private readonly List<TelemetryStateBaseStation> _bases = new List<TelemetryStateBaseStation>();
        [ProtoMember(4, Name = "bases", DataFormat = DataFormat.Default)]
        public List<TelemetryStateBaseStation> bases => _bases;

        private long _started_at;
        /// <summary>
        /// ZigZag keeps a negative start time compact. With the default of 0, a zero start time is
        /// not written, and an absent one reads as 0.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name = "started_at", DataFormat = DataFormat.ZigZag)]
        [DefaultValue(default(long))]
        public long started_at
        {
            get => _started_at;
            set => _started_at = value;
        }




        private TelemetryStateNodeViewState _view_state = null;
        /// <summary>
        /// A null view state is skipped on write and stays null when the field is absent. Readers
        /// need to check it before use.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = "view_state", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public TelemetryStateNodeViewState view_state {
            get => _view_state;
            set => _view_state = value;
        }

        private TelemetryStateNodeUser _user;
        /// <summary>
        /// user and info follow the same rule as view_state: each is optional and stays null until
        /// it is set or read from the wire.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name = "user", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public TelemetryStateNodeUser user
        {
            get => _user;
            set => _user = value;
        }

        private TelemetryStateNodeInfo _info;
        [ProtoMember(8, IsRequired = false, Name = "info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public TelemetryStateNodeInfo info
        {
            get => _info;
            set => _info = value;
        }

        /// <summary>
        /// Holds fields read from the wire that no member declares. Extensible.GetExtensionObject
        /// creates it only when createIfMissing is true, so it stays null for messages that carry
        /// no unknown data.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        /// <summary>
        /// Computed on each read and not serialized. It throws if guid is null or not 16 bytes
        /// long, since new Guid requires exactly 16 bytes.
        /// </summary>
        public Guid Guid { get => new Guid(guid); }

        [ProtoContract(Name = "TelemetryStateNodeViewState")]
        public class TelemetryStateNodeViewState : IExtensible
        {



            /// <summary>
            /// The initializer gives LOCAL, which equals the DefaultValue. As a result, LOCAL is
            /// never written and a missing field reads as LOCAL, while CUSTOM and GLOBAL are sent
            /// as their numbers.
            /// </summary>
            private TelemetryMonitoringViewType _view_type = default(TelemetryMonitoringViewType);
            [ProtoMember(1, IsRequired = false, Name = "view_type", DataFormat = DataFormat.TwosComplement)]
            [DefaultValue(TelemetryMonitoringViewType.LOCAL)]
            public TelemetryMonitoringViewType view_type {
                get => _view_type;
                set => _view_type = value;
            }

            private readonly List<TelemetryStateNodeViewStateAlphaBases> _alpha_bases = new List<TelemetryStateNodeViewStateAlphaBases>();
            /// <summary>
            /// Tags 50 to 53 identify the four lists on the wire. Renumbering or reusing any of
            /// them breaks exchange with peers built on the current numbers.
            /// </summary>
            [ProtoMember(50, Name = "alpha_bases", DataFormat = DataFormat.Default)]
            public List<TelemetryStateNodeViewStateAlphaBases> alpha_bases => _alpha_bases;

            private readonly List<TelemetryStateNodeViewStateSector> _sector = new List<TelemetryStateNodeViewStateSector>();
            [ProtoMember(51, Name = "sector", DataFormat = DataFormat.Default)]
            public List<TelemetryStateNodeViewStateSector> sector => _sector;

            private readonly List<TelemetryStateNodeViewStateIcm> _icms = new List<TelemetryStateNodeViewStateIcm>();
            [ProtoMember(52, Name = "icms", DataFormat = DataFormat.Default)]
            public List<TelemetryStateNodeViewStateIcm> icms => _icms;

            private readonly List<TelemetryStateNodeViewStateTeam> _teams = new List<TelemetryStateNodeViewStateTeam>();
            [ProtoMember(53, Name = "teams", DataFormat = DataFormat.Default)]
            public List<TelemetryStateNodeViewStateTeam> teams => _teams;

            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

            /// <summary>
            /// Each of the four nested identifier messages wraps one required guid in field 1. This
            /// makes every list entry a sub-message rather than bare bytes.
            /// </summary>
            [ProtoContract(Name = "TelemetryStateNodeViewStateAlphaBases")]
            public class TelemetryStateNodeViewStateAlphaBases : IExtensible
            {

                private byte[] _guid;
                [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.Default)]
                public byte[] guid
                {
                    get => _guid;
                    set => _guid = value;
                }



                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

                /// <summary>
                /// Converts the bytes on each read and throws for a null or wrong-length guid, like
                /// the node-level Guid property.
                /// </summary>
                public Guid Guid { get => new Guid(guid); }
            }
            [ProtoContract(Name = "TelemetryStateNodeViewStateSector")]
            public class TelemetryStateNodeViewStateSector : IExtensible
            {

                private byte[] _guid;
                [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.Default)]
                public byte[] guid
                {
                    get => _guid;
                    set => _guid = value;
                }







                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

                public Guid Guid { get => new Guid(guid); }
            }
            [ProtoContract(Name = "TelemetryStateNodeViewStateIcm")]
            public class TelemetryStateNodeViewStateIcm : IExtensible
            {

                private byte[] _guid;
                [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.Default)]
                public byte[] guid
                {
                    get => _guid;
                    set => _guid = value;
                }



                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

            }
            [ProtoContract(Name = "TelemetryStateNodeViewStateTeam")]
            public class TelemetryStateNodeViewStateTeam : IExtensible
            {

                private byte[] _guid;
                [ProtoMember(1, IsRequired = true, Name = "guid", DataFormat = DataFormat.Default)]
                public byte[] guid
                {
                    get => _guid;
                    set => _guid = value;
                }



                private IExtension extensionObject;
                IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                    => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

            }
            /// <summary>
            /// Each member is written as its number, so LOCAL, CUSTOM and GLOBAL travel as 0, 1 and
            /// 2. Renumbering a member changes what peers decode.
            /// </summary>
            [ProtoContract(Name = "TelemetryMonitoringViewType")]
            public enum TelemetryMonitoringViewType
            {

                [ProtoEnum(Name = @"LOCAL", Value = 0)]
                LOCAL = 0,

                [ProtoEnum(Name = @"CUSTOM", Value = 1)]
                CUSTOM = 1,

                [ProtoEnum(Name = @"GLOBAL", Value = 2)]
                GLOBAL = 2,

            }
        }
    }
}
