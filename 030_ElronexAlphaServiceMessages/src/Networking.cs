/*
 * Protobuf-net contracts for a networking state query and for a list of current connections.
 * NetworkingStateRequest is empty. NetworkingStateResponse reports an active flag, host, port and
 * connection count, and NetworkingCurrentConnectionsResponse lists one NetworkConnection per
 * entry. Tag numbers decide the wire layout, so members declared out of tag order still encode
 * correctly.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Elronex.AlphaService.Messages
{

    [global::ProtoBuf.ProtoContract(Name=@"NetworkingCurrentConnectionsResponse")]
    public partial class NetworkingCurrentConnectionsResponse : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A read-only list that protobuf-net fills by appending each decoded NetworkConnection; an
        /// empty list produces no tag 1 entries.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetworkingCurrentConnectionsResponse.NetworkConnection> _connections = new global::System.Collections.Generic.List<NetworkingCurrentConnectionsResponse.NetworkConnection>();
        [global::ProtoBuf.ProtoMember(1, Name=@"connections", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetworkingCurrentConnectionsResponse.NetworkConnection> connections
        {
            get { return _connections; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

            [global::ProtoBuf.ProtoContract(Name=@"NetworkConnection")]
        public partial class NetworkConnection : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Declared before name but carries tag 2; protobuf-net writes fields by tag, so name
            /// (tag 1) still comes first on the wire.
            /// </summary>
            private string _client = "";
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"client", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string client
            {
                get { return _client; }
                set { _client = value; }
            }
            /// <summary>
            /// The one required member of a connection; it has no default and stays null until
            /// assigned.
            /// </summary>
            private string _name;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string name
            {
                get { return _name; }
                set { _name = value; }
            }
            /// <summary>
            /// Port travels as a plain varint and is omitted while 0.
            /// </summary>
            private int _port = default(int);
            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int port
            {
                get { return _port; }
                set { _port = value; }
            }
            /// <summary>
            /// established and last_transmission use FixedSize, so each non-zero value takes a
            /// fixed 8 bytes instead of a varint; 0 is the default and is not written.
            /// </summary>
            private long _established = default(long);
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"established", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(long))]
            public long established
            {
                get { return _established; }
                set { _established = value; }
            }
            private long _last_transmission = default(long);
            [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"last_transmission", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(long))]
            public long last_transmission
            {
                get { return _last_transmission; }
                set { _last_transmission = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [global::ProtoBuf.ProtoContract(Name=@"NetworkingStateRequest")]
    public partial class NetworkingStateRequest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Empty request: it serializes to zero bytes, and a receiver rebuilds it with
        /// Activator.CreateInstance in Serializer.DeserializePayload.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name=@"NetworkingStateResponse")]
    public partial class NetworkingStateResponse : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Host sits at tag 2 although it is declared first; its empty default is not written.
        /// </summary>
        private string _host = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"host", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string host
        {
            get { return _host; }
            set { _host = value; }
        }
        /// <summary>
        /// Required at tag 1 with no DefaultValue, so protobuf-net writes it even when false, which
        /// keeps this response from encoding to zero bytes.
        /// </summary>
        private bool _active = default(bool);
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"active", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool active
        {
            get { return _active; }
            set { _active = value; }
        }
        private int _port = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int port
        {
            get { return _port; }
            set { _port = value; }
        }
        /// <summary>
        /// A count set by the sender; nothing here ties it to the length of the connections list in
        /// NetworkingCurrentConnectionsResponse.
        /// </summary>
        private int _connection_count = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"connection_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int connection_count
        {
            get { return _connection_count; }
            set { _connection_count = value; }
        }
        /// <summary>
        /// Fields not declared above are kept here for a later write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
