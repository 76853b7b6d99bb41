/*
 * Defines the protobuf-net contract for saved logs as stored on disk: a SavedLogs container whose
 * single repeated field holds SavedLog entries. Each SavedLog carries a device type, a serial
 * number, a bottle size and an opaque byte payload. Wire tags and enum numbers are the on-disk
 * format, so changing or reusing them breaks reading files already written. Both classes implement
 * IExtensible so protobuf-net can keep fields it does not recognise in the extension object when
 * reading.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace Elronex.AlphaControl.Business_Infrastructure
{
    /// <summary>
    /// Container class for SavedLog's, containing multiple; should be the type that's de/serialized to/from disk
    /// </summary>
    [ProtoContract(Name = "SavedLogs")]
    public class SavedLogs : global::ProtoBuf.IExtensible
    {
        public SavedLogs() {}
    
        /// <summary>
        /// The list is created up front and exposed without a setter, so protobuf-net adds
        /// deserialized entries into this same instance; callers get an empty list, not null, when
        /// a file has no logs.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Elronex.AlphaControl.Business_Infrastructure.SavedLog> _logs = new global::System.Collections.Generic.List<Elronex.AlphaControl.Business_Infrastructure.SavedLog>();
        [global::ProtoBuf.ProtoMember(1, Name=@"logs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Elronex.AlphaControl.Business_Infrastructure.SavedLog> logs
        {
            get { return _logs; }
        }
    
        /// <summary>
        /// Holds unknown wire fields for protobuf-net; Extensible.GetExtensionObject creates it
        /// lazily only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Saved Log class, maintains binary serialized form of the log for device specific deserialization
    /// 
    /// NOTE ALL FIELDS MUST BE NULLABLE OR HAVE DEFAULT VALUES FOR HARMONY WITH PROTOBUF PROTOCOL
    /// </summary>
    [ProtoContract(Name = "SavedLog")]
    public class SavedLog : global::ProtoBuf.IExtensible
    {
        public SavedLog() {}
        
        /// <summary>
        /// Starts at LogType_Unknown (0), which matches the DefaultValue below, so a log read from
        /// a file that omits field 1 comes back as Unknown.
        /// </summary>
        private Elronex.AlphaControl.Business_Infrastructure.SavedLog.LogType _type = Elronex.AlphaControl.Business_Infrastructure.SavedLog.LogType.LogType_Unknown;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(Elronex.AlphaControl.Business_Infrastructure.SavedLog.LogType.LogType_Unknown)]
        public Elronex.AlphaControl.Business_Infrastructure.SavedLog.LogType type
        {
            get { return _type; }
            set { _type = value; }
        }
        private string _serialNumber = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"serialNumber", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string serialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }
        /// <summary>
        /// No initializer, so logBytes stays null when field 3 is absent from the stream; readers
        /// must handle a null payload.
        /// </summary>
        private byte[] _logBytes;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"logBytes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public byte[] logBytes
        {
            get { return _logBytes; }
            set { _logBytes = value; }
        }
        /// <summary>
        /// Empty-string defaults on the string fields match their DefaultValue attributes, so an
        /// entry read without the field gets "" rather than null.
        /// </summary>
        private string _bottleSize = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bottleSize", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string bottleSize
        {
            get { return _bottleSize; }
            set { _bottleSize = value; }
        }
    
        /// <summary>
        /// Log type, to determine which device the serialization follows as well as uses for filter/browse descriptions
        /// </summary>
        [ProtoContract(Name = "LogType")]
        public enum LogType
        {
            
            /// <summary>
            /// Numbers are written to disk as varints; new device types need new numbers, and
            /// existing numbers must not be renumbered or reused.
            /// </summary>
            [ProtoEnum(Name = "LogType_Unknown", Value = 0)]
            LogType_Unknown = 0,
            
            [ProtoEnum(Name = "LogType_AlphaScout", Value = 1)]
            LogType_AlphaScout = 1,
            
            [ProtoEnum(Name = "LogType_M7", Value = 2)]
            LogType_M7 = 2,
            
            [ProtoEnum(Name = "LogType_G1", Value = 3)]
            LogType_G1 = 3,
            
            [ProtoEnum(Name = "LogType_SingleLineScout", Value = 4)]
            LogType_SingleLineScout = 4,
            
            [ProtoEnum(Name = "LogType_M1", Value = 5)]
            LogType_M1 = 5
        }
        /// <summary>
        /// Same lazy extension storage as in SavedLogs, kept per log entry.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
            
    }

}
