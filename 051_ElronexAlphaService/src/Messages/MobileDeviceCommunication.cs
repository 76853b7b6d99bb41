/*
 * Holds the protobuf contracts for a mobile device's login and logout request and the service's
 * reply. The request carries a device id, the action and an optional device type. The response
 * carries an outcome code and an optional message. Each property wraps a private field, and the
 * ProtoMember tag number is what identifies it on the wire. Both classes keep unknown fields
 * through IExtensible, so data from newer senders survives a round trip.
 */
namespace Elronex.AlphaService.Messages {
    [System.Serializable, ProtoBuf.ProtoContract(Name = @"MobileDeviceCommunicationRequest")]
    public class MobileDeviceCommunicationRequest : ProtoBuf.IExtensible {
        private string _device_id;
        [ProtoBuf.ProtoContract(Name = @"Request")]
        public enum Request {

            /// <summary>
            /// LOGIN has the value 0, which is the enum default, so a request whose action is never
            /// set reads as LOGIN.
            /// </summary>
            [ProtoBuf.ProtoEnum(Name = @"LOGIN", Value = 0)]
            LOGIN = 0,
            [ProtoBuf.ProtoEnum(Name = @"LOGOUT", Value = 1)]
            LOGOUT = 1
        }

        /// <summary>
        /// Tag 1 is required, so serialization fails when device_id is null. Changing any tag
        /// number breaks compatibility with existing peers.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"device_id", DataFormat = ProtoBuf.DataFormat.Default)]
        public string device_id {
            get { return _device_id; }
            set { _device_id = value; }
        }

        private MobileDeviceCommunicationRequest.Request _request;
        /// <summary>
        /// TwosComplement sends the enum's numeric value as a varint, so reordering or renumbering
        /// the enum members changes what is transmitted.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"request", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public MobileDeviceCommunicationRequest.Request request {
            get { return _request; }
            set { _request = value; }
        }

        /// <summary>
        /// Starts as an empty string. Together with the matching DefaultValue attribute, an empty
        /// device_type is left out of the encoded message.
        /// </summary>
        private string _device_type = "";
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"device_type", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string device_type {
            get { return _device_type; }
            set { _device_type = value; }
        }

        /// <summary>
        /// Holds fields from the wire that this class has no member for, so they are written back
        /// out when the message is re-serialized.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [System.Serializable, ProtoBuf.ProtoContract(Name = @"MobileDeviceCommunicationResponse")]
    public class MobileDeviceCommunicationResponse : ProtoBuf.IExtensible {
        [ProtoBuf.ProtoContract(Name = @"RequestResult")]
        public enum RequestResult {

            /// <summary>
            /// ACCEPTED is the value 0, so a response whose result is never assigned reports
            /// acceptance.
            /// </summary>
            [ProtoBuf.ProtoEnum(Name = @"ACCEPTED", Value = 0)]
            ACCEPTED = 0,
            [ProtoBuf.ProtoEnum(Name = @"REJECTED", Value = 1)]
            REJECTED = 1,
            [ProtoBuf.ProtoEnum(Name = @"ERROR", Value = 2)]
            ERROR = 2
        }

        private MobileDeviceCommunicationResponse.RequestResult _request_result;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"request_result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public MobileDeviceCommunicationResponse.RequestResult request_result {
            get { return _request_result; }
            set { _request_result = value; }
        }

        private string _message = "";
        /// <summary>
        /// The message is optional and defaults to an empty string, so a reply can carry just the
        /// result code.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"message", DataFormat = ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string message {
            get { return _message; }
            set { _message = value; }
        }

        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
