/*
 * Protobuf-net contracts for the reply to registering a node in the cloud, and for the request and
 * reply that unregister it. Each response carries a nested State enum whose values start at 1 and
 * default to UNKNOWN, so a reply decoded without tag 1 reads as UNKNOWN. The two State enums are
 * separate types: values 1 to 3 mean the same in both, but 4 is TIMEOUT when registering and
 * NOT_REGISTERED when unregistering.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Elronex.AlphaService.Messages.Cloud
{

    [global::ProtoBuf.ProtoContract(Name=@"RegisterNodeInCloudResponse")]
    public partial class RegisterNodeInCloudResponse : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Gives a one-line summary for logs, e.g. state SUCCESS, node "n1" and customer "c1" print
        /// as "SUCCESS - [Node:n1 / Company:c1]"; the enum prints by member name.
        /// </summary>
        public override string ToString()
        {
            return $"{state} - [Node:{node_name} / Company:{customer_name}]";
        }

        /// <summary>
        /// UNKNOWN is the default because State has no zero member; while state equals it,
        /// protobuf-net omits tag 1.
        /// </summary>
        private RegisterNodeInCloudResponse.State _state = RegisterNodeInCloudResponse.State.UNKNOWN;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(RegisterNodeInCloudResponse.State.UNKNOWN)]
        public RegisterNodeInCloudResponse.State state
        {
            get { return _state; }
            set { _state = value; }
        }
        /// <summary>
        /// Both names default to empty strings and are left off the wire while empty.
        /// </summary>
        private string _node_name = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"node_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string node_name
        {
            get { return _node_name; }
            set { _node_name = value; }
        }
        private string _customer_name = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"customer_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string customer_name
        {
            get { return _customer_name; }
            set { _customer_name = value; }
        }
        /// <summary>
        /// Holds fields this contract does not declare, so they survive a read followed by a write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

            [global::ProtoBuf.ProtoContract(Name=@"State")]
        public enum State
        {

            [global::ProtoBuf.ProtoEnum(Name=@"UNKNOWN", Value=1)]
            UNKNOWN = 1,

            [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=2)]
            SUCCESS = 2,

            [global::ProtoBuf.ProtoEnum(Name=@"FAILED", Value=3)]
            FAILED = 3,

            [global::ProtoBuf.ProtoEnum(Name=@"TIMEOUT", Value=4)]
            TIMEOUT = 4,

            [global::ProtoBuf.ProtoEnum(Name=@"INVALID_CREDENTIALS", Value=5)]
            INVALID_CREDENTIALS = 5,

            [global::ProtoBuf.ProtoEnum(Name=@"EXPIRED_CREDENTIALS", Value=6)]
            EXPIRED_CREDENTIALS = 6,

            [global::ProtoBuf.ProtoEnum(Name=@"ALREADY_REGISTERED", Value=7)]
            ALREADY_REGISTERED = 7
        }

    }

    [global::ProtoBuf.ProtoContract(Name=@"UnregisterNodeFromCloudRequest")]
    public partial class UnregisterNodeFromCloudRequest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The unregister request has no fields and encodes to zero bytes; on the receiving side
        /// Serializer.DeserializePayload turns an empty payload into a new instance through
        /// Activator.CreateInstance.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::ProtoBuf.ProtoContract(Name=@"UnregisterNodeFromCloudResponse")]
    public partial class UnregisterNodeFromCloudResponse : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts as UNKNOWN, which is also what a reader sees when tag 1 is absent.
        /// </summary>
        private UnregisterNodeFromCloudResponse.State _state = UnregisterNodeFromCloudResponse.State.UNKNOWN;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(UnregisterNodeFromCloudResponse.State.UNKNOWN)]
        public UnregisterNodeFromCloudResponse.State state
        {
            get { return _state; }
            set { _state = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

            /// <summary>
            /// Member names repeat those of the register reply's enum, so code must qualify State
            /// with its outer class to pick the right one.
            /// </summary>
            [global::ProtoBuf.ProtoContract(Name=@"State")]
        public enum State
        {

            [global::ProtoBuf.ProtoEnum(Name=@"UNKNOWN", Value=1)]
            UNKNOWN = 1,

            [global::ProtoBuf.ProtoEnum(Name=@"SUCCESS", Value=2)]
            SUCCESS = 2,

            [global::ProtoBuf.ProtoEnum(Name=@"FAILED", Value=3)]
            FAILED = 3,

            [global::ProtoBuf.ProtoEnum(Name=@"NOT_REGISTERED", Value=4)]
            NOT_REGISTERED = 4
        }

    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
