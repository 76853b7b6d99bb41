using System.Collections.Generic;
using ProtoBuf;

namespace Elronex.AlphaService.Messages
{
    // Request/response pairs the service add-ins answer and the client sends: tag writer lists,
    // connecting a client to one device, and switching the licence-gated tag writer add-in.

    [ProtoContract(Name = "AvailableTagWriterRequest")]
    public partial class AvailableTagWriterRequest : Extensible
    {
    }

    [ProtoContract(Name = "AvailableTagWriterResponse")]
    public partial class AvailableTagWriterResponse : Extensible
    {
        /// <summary>
        /// The list is created up front and has no setter, so deserializing adds to it. An empty
        /// list is not written, and the receiver gets an empty list, not null.
        /// </summary>
        [ProtoMember(1, Name = "devices")]
        public List<TagWriterDevice> devices { get; } = new List<TagWriterDevice>();

        [ProtoContract(Name = "TagWriterDevice")]
        public partial class TagWriterDevice : Extensible
        {
            /// <summary>
            /// The field numbers are the wire identity. A property may be renamed, but changing a
            /// number breaks peers built on the old one.
            /// </summary>
            [ProtoMember(1, Name = "serial_id")]
            public string serial_id { get; set; }

            /// <summary>
            /// false is the default and is not written on the wire.
            /// </summary>
            [ProtoMember(2, Name = "blocked")]
            public bool blocked { get; set; }

            [ProtoMember(3, Name = "blocked_by")]
            public string blocked_by { get; set; }

            [ProtoMember(4, Name = "description")]
            public string description { get; set; }
        }
    }

    [ProtoContract(Name = "AvailableSLSTagWriterResponse")]
    public partial class AvailableSLSTagWriterResponse : Extensible
    {
        /// <summary>
        /// The SLS device inserts port_name as field 2, so from blocked onward its numbers differ
        /// from TagWriterDevice and the two types cannot read each other.
        /// </summary>
        [ProtoMember(1, Name = "devices")]
        public List<SLSTagWriterDevice> devices { get; } = new List<SLSTagWriterDevice>();

        [ProtoContract(Name = "SLSTagWriterDevice")]
        public partial class SLSTagWriterDevice : Extensible
        {
            [ProtoMember(1, Name = "serial_id")]
            public string serial_id { get; set; }

            [ProtoMember(2, Name = "port_name")]
            public string port_name { get; set; }

            [ProtoMember(3, Name = "blocked")]
            public bool blocked { get; set; }

            [ProtoMember(4, Name = "blocked_by")]
            public string blocked_by { get; set; }

            [ProtoMember(5, Name = "description")]
            public string description { get; set; }
        }
    }

    [ProtoContract(Name = "ConnectToTagWriterRequest")]
    public partial class ConnectToTagWriterRequest : Extensible
    {
        /// <summary>
        /// serial_id picks the device from the list of available tag writers.
        /// </summary>
        [ProtoMember(1, Name = "serial_id")]
        public string serial_id { get; set; }
    }

    [ProtoContract(Name = "ConnectToTagWriterResponse")]
    public partial class ConnectToTagWriterResponse : Extensible
    {
        /// <summary>
        /// The response repeats serial_id so that a reply can be matched to its request.
        /// </summary>
        [ProtoMember(1, Name = "serial_id")]
        public string serial_id { get; set; }

        [ProtoMember(2, Name = "state")]
        public ConnectToDeviceState state { get; set; }

        [ProtoMember(3, Name = "details")]
        public string details { get; set; }
    }

    [ProtoContract(Name = "ConnectToSLSTagWriterRequest")]
    public partial class ConnectToSLSTagWriterRequest : Extensible
    {
        [ProtoMember(1, Name = "serial_id")]
        public string serial_id { get; set; }
    }

    [ProtoContract(Name = "ConnectToSLSTagWriterResponse")]
    public partial class ConnectToSLSTagWriterResponse : Extensible
    {
        [ProtoMember(1, Name = "serial_id")]
        public string serial_id { get; set; }

        [ProtoMember(2, Name = "state")]
        public ConnectToDeviceState state { get; set; }

        [ProtoMember(3, Name = "details")]
        public string details { get; set; }
    }

    [ProtoContract(Name = "ConnectToM1TagWriterRequest")]
    public partial class ConnectToM1TagWriterRequest : Extensible
    {
        [ProtoMember(1, Name = "serial_id")]
        public string serial_id { get; set; }
    }

    [ProtoContract(Name = "ConnectToM1TagWriterResponse")]
    public partial class ConnectToM1TagWriterResponse : Extensible
    {
        [ProtoMember(1, Name = "serial_id")]
        public string serial_id { get; set; }

        [ProtoMember(2, Name = "state")]
        public ConnectToDeviceState state { get; set; }

        [ProtoMember(3, Name = "details")]
        public string details { get; set; }
    }

    [ProtoContract(Name = "ConnectToG1TagWriterRequest")]
    public partial class ConnectToG1TagWriterRequest : Extensible
    {
        /// <summary>
        /// G1 tag writers and the Bluetooth modules are addressed by guid as raw bytes, not by
        /// serial_id.
        /// </summary>
        [ProtoMember(1, Name = "guid")]
        public byte[] guid { get; set; }
    }

    [ProtoContract(Name = "ConnectToG1TagWriterResponse")]
    public partial class ConnectToG1TagWriterResponse : Extensible
    {
        [ProtoMember(1, Name = "guid")]
        public byte[] guid { get; set; }

        /// <summary>
        /// details carries text beside the state.
        /// </summary>
        [ProtoMember(2, Name = "state")]
        public ConnectToDeviceState state { get; set; }

        [ProtoMember(3, Name = "details")]
        public string details { get; set; }
    }

    [ProtoContract(Name = "ConnectToG1BluetoothModuleResponse")]
    public partial class ConnectToG1BluetoothModuleResponse : Extensible
    {
        [ProtoMember(1, Name = "guid")]
        public byte[] guid { get; set; }

        [ProtoMember(2, Name = "state")]
        public ConnectToDeviceState state { get; set; }

        [ProtoMember(3, Name = "details")]
        public string details { get; set; }
    }

    [ProtoContract(Name = "ConnectToM1BluetoothModuleRequest")]
    public partial class ConnectToM1BluetoothModuleRequest : Extensible
    {
        [ProtoMember(1, Name = "guid")]
        public byte[] guid { get; set; }
    }

    [ProtoContract(Name = "ConnectToM1BluetoothModuleResponse")]
    public partial class ConnectToM1BluetoothModuleResponse : Extensible
    {
        [ProtoMember(1, Name = "guid")]
        public byte[] guid { get; set; }

        [ProtoMember(2, Name = "state")]
        public ConnectToDeviceState state { get; set; }

        [ProtoMember(3, Name = "details")]
        public string details { get; set; }
    }

    /// <summary>
    /// Asks the service of the machine whose id is in guid to start (G1 / M1_SLS), stop
    /// (UNDEFINED) or report (QUERY) its licence-gated tag writer add-in.
    /// </summary>
    [ProtoContract(Name = "MessageSwitchTagWriterAddin")]
    public partial class MessageSwitchTagWriterAddin : Extensible
    {
        /// <summary>
        /// guid holds the id of the target machine as raw bytes.
        /// </summary>
        [ProtoMember(1, Name = "guid")]
        public byte[] guid { get; set; }

        [ProtoMember(2, Name = "Action")]
        public TagWriterActivate Action { get; set; }
    }

    [ProtoContract(Name = "MessageSwitchTagWriterAddinResponse")]
    public partial class MessageSwitchTagWriterAddinResponse : Extensible
    {
        [ProtoMember(1, Name = "guid")]
        public byte[] guid { get; set; }

        /// <summary>
        /// The response repeats guid so that the answer can be matched to its machine; Result uses
        /// the same values as Action.
        /// </summary>
        [ProtoMember(2, Name = "Result")]
        public TagWriterActivate Result { get; set; }
    }

    [ProtoContract(Name = "AvailableCloudConnectionRequest")]
    public partial class AvailableCloudConnectionRequest : Extensible
    {
    }
}
