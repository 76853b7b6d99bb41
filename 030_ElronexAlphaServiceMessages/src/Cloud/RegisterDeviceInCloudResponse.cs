/*
 * Protobuf-net contract for the reply to a device registration: a State result in field 1 plus
 * node and customer names as strings in fields 2 and 3. Unrecognised fields are kept in the
 * extension object, so they survive a read-and-write pass.
 */
namespace Elronex.AlphaService.Messages.Cloud
{
    using ProtoBuf;
    
    
    [global::ProtoBuf.ProtoContractAttribute(Name = "RegisterDeviceInCloudResponse")]
        public class RegisterDeviceInCloudResponse : global::ProtoBuf.IExtensible
        {
            
            private global::ProtoBuf.IExtension extensionObject;

            public RegisterDeviceInCloudResponse()
            {
            }
            
            /// <summary>
            /// The wire values given in ProtoEnum match the C# values of every member.
            /// </summary>
            [global::ProtoBuf.ProtoContractAttribute(Name = @"State")]
            public enum State
            {
                
                [global::ProtoBuf.ProtoEnumAttribute(Name = @"UNKNOWN", Value = 1)]
                UNKNOWN = 1,
                
                [global::ProtoBuf.ProtoEnumAttribute(Name = @"SUCCESS", Value = 2)]
                SUCCESS = 2,
                
                [global::ProtoBuf.ProtoEnumAttribute(Name = @"FAILED", Value = 3)]
                FAILED = 3,
                
                /// <summary>
                /// On the wire this member is 5, the same as its C# value.
                /// </summary>
                [global::ProtoBuf.ProtoEnumAttribute(Name = @"INVALID_CREDENTIALS", Value = 5)]
                INVALID_CREDENTIALS = 5,
                
                /// <summary>
                /// On the wire this member is 7, the same as its C# value; wire values 4 and 6 map to
                /// no member.
                /// </summary>
                [global::ProtoBuf.ProtoEnumAttribute(Name = @"ALREADY_REGISTERED", Value = 7)]
                ALREADY_REGISTERED = 7,
            }
            
            /// <summary>
            /// Starts at UNKNOWN (1), not 0, so a reply lacking field 1 reads as UNKNOWN; the enum
            /// has no 0 member, so default(State) matches none of the named values.
            /// </summary>
            private State _state = State.UNKNOWN;

            /// <summary>
            /// TwosComplement writes the enum as a plain varint of its number, e.g. FAILED as 3;
            /// with IsRequired false and DefaultValue UNKNOWN, protobuf-net omits the field while
            /// state equals UNKNOWN.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            [global::System.ComponentModel.DefaultValueAttribute(State.UNKNOWN)]
            public State state
            {
                get { return _state; }
                set { _state = value; }
            }

            /// <summary>
            /// The empty-string initialisers match the DefaultValue attributes, so an omitted name
            /// field reads back as empty, not null.
            /// </summary>
            private string _node_name = "";

            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"node_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string node_name
            {
                get { return _node_name; }
                set { _node_name = value; }
            }

            private string _customer_name = "";

            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"customer_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string customer_name
            {
                get { return _customer_name; }
                set { _customer_name = value; }
            }

            /// <summary>
            /// Explicit IExtensible member; the extension holder is created only when
            /// createIfMissing is true.
            /// </summary>
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                => Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
}
