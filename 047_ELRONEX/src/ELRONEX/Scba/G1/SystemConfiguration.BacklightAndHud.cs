using System;
using System.IO;

#pragma warning disable 1591
// Class omitted from doc
namespace ELRONEX.Scba.G1
{
    public partial class SystemConfiguration : VarintEncodingBase.Message
    {
    
        #region Backlight Tilt Behavior

        // Backlight Tilt Behavior
        public partial class BacklightTiltBehavior : VarintEncodingBase.Message
        {
            //Added to support synchronization of object properties used to build message (aka avoids errant sends)
            private static readonly object BacklightTiltBehaviorSyncLock = new object();
            //Added to support efficient serialization (this is helpful even in low transaction rate situations)
            private int memoizedSerializedSize = -1;

            #region Protobuf Generated Methods
            
            /// <summary>
            /// Writes only the fields, with no length or address. The result cannot be split from
            /// neighbouring messages on a shared stream, so use WriteDelimitedTo for that case.
            /// </summary>
            public override void WriteTo(Stream output)
            {
                // The lock is static, so it is shared by every instance of this class. Serializing
                // one instance blocks all the others. C# locks are re-entrant on the same thread,
                // so the nested calls below (Write and SerializedSize) take the same lock again
                // without deadlocking.
                lock (BacklightTiltBehaviorSyncLock)
                {
                  //Call into serializedSize will set memoizedSerializedSize when executed
                  int memoizedSerialized = SerializedSize();
                  //The virtual write method will take the output memoizedSerializedSize and pass it to the output.CodedOutputStream.newInstance constructor
                  //infront of the writeTo(...) methods used in write(...)
                  VarintEncodingBase.CodedOutputStream output_CodedOutputStream = VarintEncodingBase.CodedOutputStream.newInstance(output, memoizedSerialized);
                  //Call into write method to write message into output.CodedOutputStream 
                  Write(output_CodedOutputStream);
                  //Mimic behavior of Google Proto C# File generation (via .bat 
                  output_CodedOutputStream.flush();
                }
            }

            /// <summary>
            /// Writes one framed message: a varint length, then the varint address, then the
            /// fields. The length covers the address and the fields, so a receiver can split
            /// consecutive frames off one stream.
            /// </summary>
            public override void WriteDelimitedTo(Stream output, int address)
            {
              // Google Proto C# File generation (via .bat to execute script) outputs to a MemoryStream,
              // convert to byte[] and send over SCBA socket-based Comm subsystem.
              lock (BacklightTiltBehaviorSyncLock)
              {
                //Call into UnknownFieldsSerializedSize which calls into SerializedSize() (SerializedSize() will set memoizedSerializedSize to this.SerializedSize()) and calculates size
                //of [Address][MessageLength][MessageContent] where [Address] and [MessageLength] are regular varint encoded non-negative signed integers and [MessageContent] is the actual message content 
                int memoizedSerialized = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
                int totalMemoizedSerialized = memoizedSerialized;
                // The length prefix counts the address varint plus the message body, but not its
                // own bytes. Its varint size is added here so the output stream is sized for the
                // whole frame. For example, a 4-byte body with address 3 gives a 1-byte address
                // varint, so the length value is 5, which takes 1 byte, for 6 bytes in total.
                totalMemoizedSerialized += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(memoizedSerialized);
                // The frame is written as [length][address][body]. A reader must take the length
                // varint first, then read exactly that many bytes, which begin with the address
                // varint.
                VarintEncodingBase.CodedOutputStream output_CodedOutputStream = VarintEncodingBase.CodedOutputStream.newInstance(output, totalMemoizedSerialized);
            
                //Preface file to be written to the filestream with the array length (no tag for this)
                output_CodedOutputStream.writeInt32NoTag(memoizedSerialized);
                //Preface file to be written to the filestream with the Address (no tag for this)
                output_CodedOutputStream.writeUInt32NoTag(address);
                //Call into write method to write message into output.CodedOutputStream 
                Write(output_CodedOutputStream);
                // Flush the stream contents to file (Basicially an endian flush)
                output_CodedOutputStream.flush();
              }
            }

            /// <summary>
            /// Returns the bare field bytes, with no length or address, in a new array on each
            /// call.
            /// </summary>
            public override byte [] GetBytes()
            {
              lock (BacklightTiltBehaviorSyncLock)
              {
                byte[] data;
                using (MemoryStream stream = new MemoryStream())
                {
                    WriteTo(stream);
                    // WriteTo leaves the stream position at the end. Without this rewind, Read
                    // would return nothing and the array would stay all zero.
                    stream.Seek(0, SeekOrigin.Begin);
                    data = new byte[stream.Length];
                    // MemoryStream serves the whole remaining buffer in one Read, so a single call
                    // fills the array.
                    stream.Read(data, 0, (int)stream.Length); 
                }
                return data;               
              }
            }
            
            /// <summary>
            /// Same as GetBytes, but the bytes include the length and address prefix from
            /// WriteDelimitedTo.
            /// </summary>
            public override byte [] GetBytesDelimited(int address)
            {
                lock (BacklightTiltBehaviorSyncLock)
                {
                    byte[] data;
                    using (MemoryStream stream = new MemoryStream())
                    {
                        WriteDelimitedTo(stream, address);
                        stream.Seek(0, SeekOrigin.Begin);
                        data = new byte[stream.Length];
                        stream.Read(data, 0, (int)stream.Length);
                    }
                    return data;
                }
            }

            /// <summary>
            /// Field order is 1, then 2, then any unknown fields kept from parsing. Unknown fields
            /// are written back so data this class does not understand is passed on unchanged.
            /// </summary>
            protected override void Write(VarintEncodingBase.CodedOutputStream output)
            {
              lock (BacklightTiltBehaviorSyncLock)
              {
                //virtual write methods to write out messages into output.CodedOutputStream 
                output.writeEnum(1, (Int32) behavior);
                // Added to support embedded force backlight on indicator
                output.writeUInt32(2, (Int32) duration);
                // Unknown fields come last. Their size is part of SerializedSize, so leaving them
                // out here would make the written bytes shorter than the length prefix.
                base.WriteUnknownFields(output); 
              }
            }
            
            /// <summary>
            /// Returns the size of the known fields plus the size of the unknown fields. Only the
            /// known-field part is cached. The unknown-field size is read fresh on every call and
            /// added to the result.
            /// </summary>
            protected override int SerializedSize()
            {
              //Calls into method UnknownFieldsSerializedSize which calls into SerializedSize() which is the call this method is within.
              //The memeber method UnknownFieldsSerializedSize sets memoizedSerializedSize for the object and then calculates and includes in the reruned  
              //value the size of UnknownFieldsSerializedSize.
              int memoizedSerialized = base.UnknownFieldsSerializedSize; 
              //Check to see if memoizedSerializedSize returns a non-0 value and that the 'updated' flag is reset before proceeding
              int cachedSerializedSize = memoizedSerializedSize;
              // The cached size is reused only after one computation (it starts at -1) and while
              // no setter has marked the object changed. Any setter that assigns a different value
              // sets updated, which forces a recount.
              if ((cachedSerializedSize != -1) && (!updated))
              {
                  // The unknown-field size is added on this path too, so both paths return the
                  // same total for an unchanged object.
                  return cachedSerializedSize + memoizedSerialized;
              }
              //Lock for write here
              lock (BacklightTiltBehaviorSyncLock)
              {
                //Object is either new or has been updated recently (or is the first message attempted with SerializedSize() thus far in the codebase)
                //, actually calculate and set the size.
                cachedSerializedSize = 0;

                // Both fields are always counted, even when they were never set, because Write
                // always emits them. The two must stay in step: if Write skips a field that is
                // counted here, the length prefix will be wrong.
                cachedSerializedSize += VarintEncodingBase.CodedOutputStream.computeEnumSize(1, (Int32) behavior);
                //Added to support embedded force backlight on indicator
                cachedSerializedSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (Int32) duration);
                // The cache is stored before updated is cleared, inside the lock. A reader that
                // sees updated as false therefore also sees the new size.
                memoizedSerializedSize = cachedSerializedSize;
                //Set the update
                updated = false;
              }
              // Example: behavior 1 and duration 300. Field 1 takes a 1-byte tag and a 1-byte
              // value. Field 2 takes a 1-byte tag, and 300 (above 127) needs a 2-byte varint. That
              // gives 2 + 3 = 5 bytes, plus any unknown fields.
              return cachedSerializedSize + memoizedSerialized;
            }
            #endregion


            #region BacklightTiltBehavior Parsing and Constructor Methods
            /// <summary>
            /// Parses the bare field bytes as produced by GetBytes. A framed buffer must have its
            /// length and address stripped first, or use the offset/length overload.
            /// </summary>
            public static BacklightTiltBehavior ParseBacklightTiltBehavior(byte[] bytes)
            {
                return ParseBacklightTiltBehavior(VarintEncodingBase.CodedInputStream.newInstance(bytes));
            }
            /// <summary>
            /// Parses only the slice from offset of length bytes, for example the body of a frame
            /// after its prefixes.
            /// </summary>
            public static BacklightTiltBehavior ParseBacklightTiltBehavior(byte[] bytes, int offset, int length)
            {
                return ParseBacklightTiltBehavior(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
            }
            public static BacklightTiltBehavior ParseBacklightTiltBehavior(Stream stream)
            {
                return ParseBacklightTiltBehavior(VarintEncodingBase.CodedInputStream.newInstance(stream));
            }
            /// <summary>
            /// Starts from a new instance, so any field absent from the input keeps its getter
            /// default.
            /// </summary>
            private static BacklightTiltBehavior ParseBacklightTiltBehavior(VarintEncodingBase.CodedInputStream input)
            {
                BacklightTiltBehavior res = new BacklightTiltBehavior();
                int tag_num;
                
                // readTag returns 0 at the end of the input, which ends the loop. Empty input
                // therefore yields an object with no fields read.
                while ((tag_num = input.readTag()) != 0)
                {
                    switch (tag_num)
                    {
                        // Tag 8 is field 1 with varint wire type (1 << 3 | 0).
                        case 8:
                            {
                              // WARNING: 
                              // Googles Protobuf reads messages data-pieces using readRawVarint32() -- 
                              // reference to the following command in 
                              // "...\protobuf-DEVELOPMENT\protobuf-net\CodedInputStream.cs"  
                              // 
                              // "            int32 value = (int32)ReadRawVarint32();"
                              //
                              // workflow sequence is as follows:
                              //    ELRONEX.Scba.Comm, which reads in the received bytes into a "buffer" byte array for processing, 
                              //    sends the "buffer" byte array to the VarintEncodingBase (an extendend version of PROTOBUF-NET). 
                              //    In the ParseFrom() method of the "newBuilder" object type, 
                              //    VarintEncodingBase decodes and converts the received bytes into 
                              //    desired data-type(s) -- referenced above.
                              //    
                              // Put variable decommentation here (i.e. object.property = (Google Protobuf Encoding)input.readMethod()
                                res.behavior = (BacklightTiltBehaviorType)input.readEnum();
                                break;
                            }
                        
                        //Added to support embedded force backlight on indicator
                        case 16:
                            {
                            // Modified to read bytes indicating state of tilt backlight
                                res.duration = (uint)input.readUInt32();
                                break;
                            }
                        // Any other tag is stored as an unknown field, so the message survives
                        // newer senders and re-serializes those bytes.
                        default:
                            {
                              res.ParseUnknownField(tag_num, input);
                              break;
                            }
                    }
                    /*Move to next tag, if unknown continue*/
                    continue;
                }
                /*Nothing else to do with unknown tags -- rebuild object (it's immutable)*/
                return res;
            }
            #endregion

            // Backlight Tilt Behavior Builder
            public sealed class BacklightTiltBehaviorBuilder : VarintEncodingBase.MessageBuilder<SystemConfiguration.BacklightTiltBehavior>
            {
                // Abstract function implementation to trigger HUD message-specific XOP message parsing method
                protected override SystemConfiguration.BacklightTiltBehavior Parse(VarintEncodingBase.CodedInputStream input)
                {
                    // Lets the generic builder create this type from a stream without knowing its
                    // field layout.
                    return SystemConfiguration.BacklightTiltBehavior.ParseBacklightTiltBehavior(input);
                }
            }
        } // Backlight Tilt Behavior ends
        #endregion

        #region Hud Display Mode

        // Hud Display Mode
        public class HudDisplayMode : VarintEncodingBase.Message
        {
            //Added to support synchronization of object properties used to build message (aka avoids errant sends)
            private static readonly object HudDisplayModeSyncLock = new object();
            //Added to support efficient serialization (this is helpful even in low transaction rate situations)
            private int memoizedSerializedSize = -1;

            /// <summary>
            /// Set by the setter and cleared in SerializedSize. While it is true, the cached size
            /// is not trusted.
            /// </summary>
            private bool updated;

            #region Definitions

            /// <summary>
            /// Field number 1. The tag it produces (8) is matched in ParseHudDisplayMode.
            /// </summary>
            public const int MODE_FIELD_NUMBER = 1;
            private HudDisplayModeType? m_mode;

            /// <summary>
            /// Mode
            /// </summary>
            public bool HasMode
            { get { return m_mode != null; } }

            public HudDisplayModeType mode
            {
                // When mode was never set or parsed, it reads as HUD_MODE_AUTO_REFRESH, and Write
                // still sends that value.
                get { return m_mode ?? HudDisplayModeType.HUD_MODE_AUTO_REFRESH; }
                set
                {
                    // Comparing with the nullable backing field is false while it is unset. The
                    // first assignment therefore always stores the value and marks the object
                    // changed, even when it equals the default.
                    if (value != m_mode)
                    {
                        lock (HudDisplayModeSyncLock)
                        {
                            m_mode = value;
                            // Makes the next SerializedSize recount instead of reusing the cached
                            // size.
                            updated = true;
                        }
                    }
                }
            }

            #endregion

            #region Protobuf Generated Methods
            
            /// <summary>
            /// Writes only field 1 and any unknown fields, with no framing.
            /// </summary>
            public override void WriteTo(Stream output)
            {
                lock (HudDisplayModeSyncLock)
                {
                  //Call into serializedSize will set memoizedSerializedSize when executed
                  int memoizedSerialized = SerializedSize();
                  //The virtual write method will take the output memoizedSerializedSize and pass it to the output.CodedOutputStream.newInstance constructor
                  //infront of the writeTo(...) methods used in write(...)
                  VarintEncodingBase.CodedOutputStream output_CodedOutputStream = VarintEncodingBase.CodedOutputStream.newInstance(output, memoizedSerialized);
                  //Call into write method to write message into output.CodedOutputStream 
                  Write(output_CodedOutputStream);
                  //Mimic behavior of Google Proto C# File generation (via .bat 
                  output_CodedOutputStream.flush();
                }
            }

            /// <summary>
            /// Frame layout is [length][address][body]. The length counts the address varint and
            /// the body, but not itself.
            /// </summary>
            public override void WriteDelimitedTo(Stream output, int address)
            {
              // Google Proto C# File generation (via .bat to execute script) outputs to a MemoryStream,
              // convert to byte[] and send over SCBA socket-based Comm subsystem.
              lock (HudDisplayModeSyncLock)
              {
                //Call into UnknownFieldsSerializedSize which calls into SerializedSize() (SerializedSize() will set memoizedSerializedSize to this.SerializedSize()) and calculates size
                //of [Address][MessageLength][MessageContent] where [Address] and [MessageLength] are regular varint encoded non-negative signed integers and [MessageContent] is the actual message content 
                int memoizedSerialized = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
                int totalMemoizedSerialized = memoizedSerialized;
                // The length prefix's own varint size is added so the output stream is sized for
                // the full frame. For example, a 2-byte body with address 130 gives a 2-byte
                // address varint, so the length is 4 and the total is 5.
                totalMemoizedSerialized += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(memoizedSerialized);
                VarintEncodingBase.CodedOutputStream output_CodedOutputStream = VarintEncodingBase.CodedOutputStream.newInstance(output, totalMemoizedSerialized);
            
                //Preface file to be written to the filestream with the array length (no tag for this)
                output_CodedOutputStream.writeInt32NoTag(memoizedSerialized);
                //Preface file to be written to the filestream with the Address (no tag for this)
                output_CodedOutputStream.writeUInt32NoTag(address);
                //Call into write method to write message into output.CodedOutputStream 
                Write(output_CodedOutputStream);
                // Flush the stream contents to file (Basicially an endian flush)
                output_CodedOutputStream.flush();
              }
            }

            public override byte [] GetBytes()
            {
              // The static lock serializes GetBytes across all HudDisplayMode instances. The inner
              // WriteTo takes it again on the same thread.
              lock (HudDisplayModeSyncLock)
              {
                byte[] data;
                using (MemoryStream stream = new MemoryStream())
                {
                    WriteTo(stream);
                    // Rewind before reading, because WriteTo left the position at the end.
                    stream.Seek(0, SeekOrigin.Begin);
                    data = new byte[stream.Length];
                    stream.Read(data, 0, (int)stream.Length); 
                }
                return data;               
              }
            }
            
            /// <summary>
            /// Returns the framed bytes: length, address and body.
            /// </summary>
            public override byte [] GetBytesDelimited(int address)
            {
                lock (HudDisplayModeSyncLock)
                {
                    byte[] data;
                    using (MemoryStream stream = new MemoryStream())
                    {
                        WriteDelimitedTo(stream, address);
                        stream.Seek(0, SeekOrigin.Begin);
                        data = new byte[stream.Length];
                        stream.Read(data, 0, (int)stream.Length);
                    }
                    return data;
                }
            }

            /// <summary>
            /// mode is always written, even if unset, so an unset mode goes out as the default
            /// value.
            /// </summary>
            protected override void Write(VarintEncodingBase.CodedOutputStream output)
            {
              lock (HudDisplayModeSyncLock)
              {
                //virtual write methods to write out messages into output.CodedOutputStream 
                output.writeEnum(1, (Int32) mode);
                base.WriteUnknownFields(output); 
              }
            }
            
            /// <summary>
            /// Caches only the field-1 size. The unknown-field size is added fresh on each call.
            /// </summary>
            protected override int SerializedSize()
            {
              //Calls into method UnknownFieldsSerializedSize which calls into SerializedSize() which is the call this method is within.
              //The memeber method UnknownFieldsSerializedSize sets memoizedSerializedSize for the object and then calculates and includes in the reruned  
              //value the size of UnknownFieldsSerializedSize.
              int memoizedSerialized = base.UnknownFieldsSerializedSize; 
              //Check to see if memoizedSerializedSize returns a non-0 value and that the 'updated' flag is reset before proceeding
              int cachedSerializedSize = memoizedSerializedSize;
              // A cached size is reused only once computed and while mode has not changed since.
              if ((cachedSerializedSize != -1) && (!updated))
              {
                  return cachedSerializedSize + memoizedSerialized;
              }
              //Lock for write here
              lock (HudDisplayModeSyncLock)
              {
                //Object is either new or has been updated recently (or is the first message attempted with SerializedSize() thus far in the codebase)
                //, actually calculate and set the size.
                cachedSerializedSize = 0;

                // An enum value from 0 to 127 takes one varint byte, so this is normally 2 bytes
                // with the tag.
                cachedSerializedSize += VarintEncodingBase.CodedOutputStream.computeEnumSize(1, (Int32) mode);
                memoizedSerializedSize = cachedSerializedSize;
                //Set the update
                updated = false;
              }
              return cachedSerializedSize + memoizedSerialized;
            }
            #endregion


            #region HudDisplayMode Parsing and Constructor Methods
            /// <summary>
            /// Expects bare field bytes without the length and address prefix.
            /// </summary>
            public static HudDisplayMode ParseHudDisplayMode(byte[] bytes)
            {
                return ParseHudDisplayMode(VarintEncodingBase.CodedInputStream.newInstance(bytes));
            }
            public static HudDisplayMode ParseHudDisplayMode(byte[] bytes, int offset, int length)
            {
                return ParseHudDisplayMode(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
            }
            public static HudDisplayMode ParseHudDisplayMode(Stream stream)
            {
                return ParseHudDisplayMode(VarintEncodingBase.CodedInputStream.newInstance(stream));
            }
            /// <summary>
            /// Starts from a new instance, so a missing field 1 leaves mode unset, and it reads as
            /// the default.
            /// </summary>
            private static HudDisplayMode ParseHudDisplayMode(VarintEncodingBase.CodedInputStream input)
            {
                HudDisplayMode res = new HudDisplayMode();
                int tag_num;
                
                // Tag 0 marks the end of input.
                while ((tag_num = input.readTag()) != 0)
                {
                    switch (tag_num)
                    {
                        // Tag 8 is field 1 as a varint.
                        case 8:
                            {
                              // WARNING: 
                              // Googles Protobuf reads messages data-pieces using readRawVarint32() -- 
                              // reference to the following command in 
                              // "...\protobuf-DEVELOPMENT\protobuf-net\CodedInputStream.cs"  
                              // 
                              // "            int32 value = (int32)ReadRawVarint32();"
                              //
                              // workflow sequence is as follows:
                              //    ELRONEX.Scba.Comm, which reads in the received bytes into a "buffer" byte array for processing, 
                              //    sends the "buffer" byte array to the VarintEncodingBase (an extendend version of PROTOBUF-NET). 
                              //    In the ParseFrom() method of the "newBuilder" object type, 
                              //    VarintEncodingBase decodes and converts the received bytes into 
                              //    desired data-type(s) -- referenced above.
                              //    
                              // Put variable decommentation here (i.e. object.property = (Google Protobuf Encoding)input.readMethod()
                                res.mode = (HudDisplayModeType)input.readEnum();
                                break;
                            }
                        
                        // Unknown tags are kept and written back out by Write.
                        default:
                            {
                              res.ParseUnknownField(tag_num, input);
                              break;
                            }
                    }
                    /*Move to next tag, if unknown continue*/
                    continue;
                }
                /*Nothing else to do with unknown tags -- rebuild object (it's immutable)*/
                return res;
            }
            #endregion

            // Hud Display Mode Builder
            public sealed class HudDisplayModeBuilder : VarintEncodingBase.MessageBuilder<SystemConfiguration.HudDisplayMode>
            {
                // Abstract function implementation to trigger HUD message-specific XOP message parsing method
                protected override SystemConfiguration.HudDisplayMode Parse(VarintEncodingBase.CodedInputStream input)
                {
                    // Gives the generic builder its parse entry point for this type.
                    return SystemConfiguration.HudDisplayMode.ParseHudDisplayMode(input);
                }
            }
        } // Hud Display Mode ends
        #endregion

        #region HudMicLevel

        // HudMicLevel
        public class HudMicLevel : VarintEncodingBase.Message
        {
            #region Members

            //Added to support synchronization of object properties used to build message (aka avoids errant sends)
            private static readonly object HudMicLevelSyncLock = new object();

            //Added to support efficient serialization (this is helpful even in low transaction rate situations)
            private int memoizedSerializedSize = -1;

            /// <summary>
            /// True after level changes, until SerializedSize recomputes the cached size.
            /// </summary>
            private bool updated = false;

            #endregion

            #region Definitions

            /// <summary>
            /// Field number 1. Its varint tag is 8.
            /// </summary>
            public const int LEVEL_FIELD_NUMBER = 1;
            private uint? m_level = null;

            /// <summary>
            /// Acoustic Mic Level
            /// </summary>
            public bool HasLevel 
              {get { return m_level != null; } }
            
            public uint level
            {
              // An unset level reads as 0 and is sent as 0, because Write has no presence check.
              get { return m_level ?? 0;} 
              set
              {
                // A uint compared with a null uint? is not equal, so the first assignment always
                // marks the object changed.
                if (value != m_level) // Also checks for nulls
                {
                  lock (HudMicLevelSyncLock)
                    {
                      m_level = value;
                      // Invalidates the cached size.
                      updated = true;
                    }
                }
              }
            }
            #endregion

            #region Protobuf Generated Methods
            
            /// <summary>
            /// Writes field 1 and any unknown fields, with no length or address.
            /// </summary>
            public override void WriteTo(Stream output)
            {
                lock (HudMicLevelSyncLock)
                {
                  //Call into serializedSize will set memoizedSerializedSize when executed
                  int memoizedSerialized = SerializedSize();
                  //The virtual write method will take the output memoizedSerializedSize and pass it to the output.CodedOutputStream.newInstance constructor
                  //infront of the writeTo(...) methods used in write(...)
                  VarintEncodingBase.CodedOutputStream output_CodedOutputStream = VarintEncodingBase.CodedOutputStream.newInstance(output, memoizedSerialized);
                  //Call into write method to write message into output.CodedOutputStream 
                  Write(output_CodedOutputStream);
                  //Mimic behavior of Google Proto C# File generation (via .bat 
                  output_CodedOutputStream.flush();
                }
            }

            /// <summary>
            /// Frame layout is [length][address][body]. The length includes the address varint but
            /// not the length varint itself.
            /// </summary>
            public override void WriteDelimitedTo(Stream output, int address)
            {
              // Google Proto C# File generation (via .bat to execute script) outputs to a MemoryStream,
              // convert to byte[] and send over SCBA socket-based Comm subsystem.
              lock (HudMicLevelSyncLock)
              {
                //Call into UnknownFieldsSerializedSize which calls into SerializedSize() (SerializedSize() will set memoizedSerializedSize to this.SerializedSize()) and calculates size
                //of [Address][MessageLength][MessageContent] where [Address] and [MessageLength] are regular varint encoded non-negative signed integers and [MessageContent] is the actual message content 
                int memoizedSerialized = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
                int totalMemoizedSerialized = memoizedSerialized;
                // Adds the size of the length varint itself. Example: level 200 gives a 3-byte
                // body (1 tag byte and 2 value bytes). Address 1 adds 1 byte, so the length is 4
                // and the total is 5.
                totalMemoizedSerialized += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(memoizedSerialized);
                VarintEncodingBase.CodedOutputStream output_CodedOutputStream = VarintEncodingBase.CodedOutputStream.newInstance(output, totalMemoizedSerialized);
            
                //Preface file to be written to the filestream with the array length (no tag for this)
                output_CodedOutputStream.writeInt32NoTag(memoizedSerialized);
                //Preface file to be written to the filestream with the Address (no tag for this)
                output_CodedOutputStream.writeUInt32NoTag(address);
                //Call into write method to write message into output.CodedOutputStream 
                Write(output_CodedOutputStream);
                // Flush the stream contents to file (Basicially an endian flush)
                output_CodedOutputStream.flush();
              }
            }

            public override byte [] GetBytes()
            {
              // The static lock is shared by all HudMicLevel instances and is re-entered by
              // WriteTo on the same thread.
              lock (HudMicLevelSyncLock)
              {
                byte[] data;
                using (MemoryStream stream = new MemoryStream())
                {
                    WriteTo(stream);
                    // WriteTo left the position at the end, so rewind before copying.
                    stream.Seek(0, SeekOrigin.Begin);
                    data = new byte[stream.Length];
                    stream.Read(data, 0, (int)stream.Length); 
                }
                return data;               
              }
            }
            /// <summary>
            /// Returns the framed bytes for the given address.
            /// </summary>
            public override byte[] GetBytesDelimited(int address)
            {
                lock (HudMicLevelSyncLock)
                {
                    byte[] data;
                    using (MemoryStream stream = new MemoryStream())
                    {
                        WriteDelimitedTo(stream, address);
                        stream.Seek(0, SeekOrigin.Begin);
                        data = new byte[stream.Length];
                        stream.Read(data, 0, (int)stream.Length);
                    }
                    return data;
                }
            }

            /// <summary>
            /// level is written even when unset, as 0.
            /// </summary>
            protected override void Write(VarintEncodingBase.CodedOutputStream output)
            {
              lock (HudMicLevelSyncLock)
              {
                //virtual write methods to write out messages into output.CodedOutputStream 
                output.writeUInt32(1, (Int32) level);
                base.WriteUnknownFields(output); 
              }
            }
            
            /// <summary>
            /// Known-field size is cached. Unknown-field size is added on every call.
            /// </summary>
            protected override int SerializedSize()
            {
              //Calls into method UnknownFieldsSerializedSize which calls into SerializedSize() which is the call this method is within.
              //The memeber method UnknownFieldsSerializedSize sets memoizedSerializedSize for the object and then calculates and includes in the reruned  
              //value the size of UnknownFieldsSerializedSize.
              int memoizedSerialized = base.UnknownFieldsSerializedSize; 
              //Check to see if memoizedSerializedSize returns a non-0 value and that the 'updated' flag is reset before proceeding
              int cachedSerializedSize = memoizedSerializedSize;
              // Recount only when never computed or after level changed.
              if ((cachedSerializedSize != -1) && (!updated))
              {
                  return cachedSerializedSize + memoizedSerialized;
              }
              //Lock for write here
              lock (HudMicLevelSyncLock)
              {
                //Object is either new or has been updated recently (or is the first message attempted with SerializedSize() thus far in the codebase)
                //, actually calculate and set the size.
                cachedSerializedSize = 0;

                // A value up to 127 takes one byte. Each further 7 bits adds one byte, up to 5
                // bytes for a 32-bit value.
                cachedSerializedSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (Int32) level);
                memoizedSerializedSize = cachedSerializedSize;
                //Set the update
                updated = false;
              }
              return cachedSerializedSize + memoizedSerialized;
            }
            #endregion


            #region HudMicLevel Parsing and Constructor Methods
            /// <summary>
            /// Expects the bare body, without framing.
            /// </summary>
            public static HudMicLevel ParseHudMicLevel(byte[] bytes)
            {
                return ParseHudMicLevel(VarintEncodingBase.CodedInputStream.newInstance(bytes));
            }
            public static HudMicLevel ParseHudMicLevel(byte[] bytes, int offset, int length)
            {
                return ParseHudMicLevel(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
            }
            public static HudMicLevel ParseHudMicLevel(Stream stream)
            {
                return ParseHudMicLevel(VarintEncodingBase.CodedInputStream.newInstance(stream));
            }
            /// <summary>
            /// A new instance is used per parse. Fields missing from the input keep the unset
            /// default of 0.
            /// </summary>
            private static HudMicLevel ParseHudMicLevel(VarintEncodingBase.CodedInputStream input)
            {
                HudMicLevel res = new HudMicLevel();
                int tag_num;
                
                // Loop ends when readTag reports end of input with 0.
                while ((tag_num = input.readTag()) != 0)
                {
                    switch (tag_num)
                    {
                        // Tag 8 is field 1, varint.
                        case 8:
                            {
                              // WARNING: 
                              // Googles Protobuf reads messages data-pieces using readRawVarint32() -- 
                              // reference to the following command in 
                              // "...\protobuf-DEVELOPMENT\protobuf-net\CodedInputStream.cs"  
                              // 
                              // "            int32 value = (int32)ReadRawVarint32();"
                              //
                              // workflow sequence is as follows:
                              //    ELRONEX.Scba.Comm, which reads in the received bytes into a "buffer" byte array for processing, 
                              //    sends the "buffer" byte array to the VarintEncodingBase (an extendend version of PROTOBUF-NET). 
                              //    In the ParseFrom() method of the "newBuilder" object type, 
                              //    VarintEncodingBase decodes and converts the received bytes into 
                              //    desired data-type(s) -- referenced above.
                              //    
                              // Put variable decommentation here (i.e. object.property = (Google Protobuf Encoding)input.readMethod()
                                res.level = (uint) input.readUInt32();
                                break;
                            }
                        
                        // Fields not known here are kept and re-emitted by Write.
                        default:
                            {
                              res.ParseUnknownField(tag_num, input);
                              break;
                            }
                    }
                    /*Move to next tag, if unknown continue*/
                    continue;
                }
                /*Nothing else to do with unknown tags -- rebuild object (it's immutable)*/
                return res;
            }
            #endregion

            // HudMicLevel Builder
            public sealed class HudMicLevelBuilder : VarintEncodingBase.MessageBuilder<SystemConfiguration.HudMicLevel>
            {
                // Abstract function implementation to trigger Default message-specific XOP message parsing method
                protected override SystemConfiguration.HudMicLevel Parse(VarintEncodingBase.CodedInputStream input)
                {
                    // Builder entry point for HudMicLevel.
                    return SystemConfiguration.HudMicLevel.ParseHudMicLevel(input);
                }
            }

        } // HudMicLevel ends
        #endregion

        #region HudHallControl

        // HudHallControl
        public class HudHallControl : VarintEncodingBase.Message
        {
            #region Members

            //Added to support synchronization of object properties used to build message (aka avoids errant sends)
            private static readonly object HudHallControlSyncLock = new object();

            //Added to support efficient serialization (this is helpful even in low transaction rate situations)
            private int memoizedSerializedSize = -1;

            /// <summary>
            /// True after raising or delayOff changes, until the size is recomputed.
            /// </summary>
            private bool updated = false;

            #endregion

            #region Definitions

            /// <summary>
            /// Field 1, tag 8.
            /// </summary>
            public const int RAISING_FIELD_NUMBER = 1;
            private uint? m_raising = null;

            /// <summary>
            /// Raising Count
            /// </summary>
            public bool HasRaising 
              {get { return m_raising != null; } }
            
            public uint raising
            {
              // An unset raising reads as 0 and is still written.
              get { return m_raising ?? 0;} 
              set
              {
                // The nullable compare makes the first assignment always count as a change.
                if (value != m_raising) // Also checks for nulls
                {
                  lock (HudHallControlSyncLock)
                    {
                      m_raising = value;
                      updated = true;
                    }
                }
              }
            }
            /// <summary>
            /// Field 2, tag 16.
            /// </summary>
            public const int DELAYOFF_FIELD_NUMBER = 2;
            private uint? m_delayOff = null;

            /// <summary>
            /// Delay Off Count
            /// </summary>
            public bool HasDelayOff 
              {get { return m_delayOff != null; } }
            
            public uint delayOff
            {
              // An unset delayOff reads as 0 and is still written.
              get { return m_delayOff ?? 0;} 
              set
              {
                // The first assignment always counts as a change, because null differs from any
                // value.
                if (value != m_delayOff) // Also checks for nulls
                {
                  lock (HudHallControlSyncLock)
                    {
                      m_delayOff = value;
                      updated = true;
                    }
                }
              }
            }
            #endregion

            #region Protobuf Generated Methods
            
            /// <summary>
            /// Writes fields 1 and 2 and any unknown fields, unframed.
            /// </summary>
            public override void WriteTo(Stream output)
            {
                lock (HudHallControlSyncLock)
                {
                  //Call into serializedSize will set memoizedSerializedSize when executed
                  int memoizedSerialized = SerializedSize();
                  //The virtual write method will take the output memoizedSerializedSize and pass it to the output.CodedOutputStream.newInstance constructor
                  //infront of the writeTo(...) methods used in write(...)
                  VarintEncodingBase.CodedOutputStream output_CodedOutputStream = VarintEncodingBase.CodedOutputStream.newInstance(output, memoizedSerialized);
                  //Call into write method to write message into output.CodedOutputStream 
                  Write(output_CodedOutputStream);
                  //Mimic behavior of Google Proto C# File generation (via .bat 
                  output_CodedOutputStream.flush();
                }
            }

            /// <summary>
            /// Frame layout is [length][address][body]. The length covers the address and the body.
            /// </summary>
            public override void WriteDelimitedTo(Stream output, int address)
            {
              // Google Proto C# File generation (via .bat to execute script) outputs to a MemoryStream,
              // convert to byte[] and send over SCBA socket-based Comm subsystem.
              lock (HudHallControlSyncLock)
              {
                //Call into UnknownFieldsSerializedSize which calls into SerializedSize() (SerializedSize() will set memoizedSerializedSize to this.SerializedSize()) and calculates size
                //of [Address][MessageLength][MessageContent] where [Address] and [MessageLength] are regular varint encoded non-negative signed integers and [MessageContent] is the actual message content 
                int memoizedSerialized = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
                int totalMemoizedSerialized = memoizedSerialized;
                // Adds the size of the length varint so the stream is sized for the full frame.
                // Example: raising 1 and delayOff 1 give a 4-byte body. Address 0 takes 1 byte, so
                // the length is 5 and the total is 6.
                totalMemoizedSerialized += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(memoizedSerialized);
                VarintEncodingBase.CodedOutputStream output_CodedOutputStream = VarintEncodingBase.CodedOutputStream.newInstance(output, totalMemoizedSerialized);
            
                //Preface file to be written to the filestream with the array length (no tag for this)
                output_CodedOutputStream.writeInt32NoTag(memoizedSerialized);
                //Preface file to be written to the filestream with the Address (no tag for this)
                output_CodedOutputStream.writeUInt32NoTag(address);
                //Call into write method to write message into output.CodedOutputStream 
                Write(output_CodedOutputStream);
                // Flush the stream contents to file (Basicially an endian flush)
                output_CodedOutputStream.flush();
              }
            }

            public override byte [] GetBytes()
            {
              // The lock is static and re-entered by WriteTo on the same thread.
              lock (HudHallControlSyncLock)
              {
                byte[] data;
                using (MemoryStream stream = new MemoryStream())
                {
                    WriteTo(stream);
                    // Rewind so Read starts at the first written byte.
                    stream.Seek(0, SeekOrigin.Begin);
                    data = new byte[stream.Length];
                    stream.Read(data, 0, (int)stream.Length); 
                }
                return data;               
              }
            }
            /// <summary>
            /// Returns the framed bytes for the given address.
            /// </summary>
            public override byte[] GetBytesDelimited(int address)
            {
                lock (HudHallControlSyncLock)
                {
                    byte[] data;
                    using (MemoryStream stream = new MemoryStream())
                    {
                        WriteDelimitedTo(stream, address);
                        stream.Seek(0, SeekOrigin.Begin);
                        data = new byte[stream.Length];
                        stream.Read(data, 0, (int)stream.Length);
                    }
                    return data;
                }
            }

            /// <summary>
            /// Both fields are written unconditionally, in field-number order, then any unknown
            /// fields.
            /// </summary>
            protected override void Write(VarintEncodingBase.CodedOutputStream output)
            {
              lock (HudHallControlSyncLock)
              {
                //virtual write methods to write out messages into output.CodedOutputStream 
                output.writeUInt32(1, (Int32) raising);
                // Must match the field-2 term in SerializedSize, or the length prefix will not
                // match the bytes written.
                output.writeUInt32(2, (Int32) delayOff);
                base.WriteUnknownFields(output); 
              }
            }
            
            /// <summary>
            /// Caches the two known-field sizes. The unknown-field size is added fresh each call.
            /// </summary>
            protected override int SerializedSize()
            {
              //Calls into method UnknownFieldsSerializedSize which calls into SerializedSize() which is the call this method is within.
              //The memeber method UnknownFieldsSerializedSize sets memoizedSerializedSize for the object and then calculates and includes in the reruned  
              //value the size of UnknownFieldsSerializedSize.
              int memoizedSerialized = base.UnknownFieldsSerializedSize; 
              //Check to see if memoizedSerializedSize returns a non-0 value and that the 'updated' flag is reset before proceeding
              int cachedSerializedSize = memoizedSerializedSize;
              // The cache is reused only when computed and with no change to either field since.
              if ((cachedSerializedSize != -1) && (!updated))
              {
                  return cachedSerializedSize + memoizedSerialized;
              }
              //Lock for write here
              lock (HudHallControlSyncLock)
              {
                //Object is either new or has been updated recently (or is the first message attempted with SerializedSize() thus far in the codebase)
                //, actually calculate and set the size.
                cachedSerializedSize = 0;

                cachedSerializedSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(1, (Int32) raising);
                // Example: delayOff 1000 takes a 1-byte tag and a 2-byte varint, 3 bytes in all.
                cachedSerializedSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (Int32) delayOff);
                memoizedSerializedSize = cachedSerializedSize;
                //Set the update
                updated = false;
              }
              return cachedSerializedSize + memoizedSerialized;
            }
            #endregion


            #region HudHallControl Parsing and Constructor Methods
            /// <summary>
            /// Expects the bare body with no length or address.
            /// </summary>
            public static HudHallControl ParseHudHallControl(byte[] bytes)
            {
                return ParseHudHallControl(VarintEncodingBase.CodedInputStream.newInstance(bytes));
            }
            public static HudHallControl ParseHudHallControl(byte[] bytes, int offset, int length)
            {
                return ParseHudHallControl(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
            }
            public static HudHallControl ParseHudHallControl(Stream stream)
            {
                return ParseHudHallControl(VarintEncodingBase.CodedInputStream.newInstance(stream));
            }
            /// <summary>
            /// Each missing field keeps its unset default of 0.
            /// </summary>
            private static HudHallControl ParseHudHallControl(VarintEncodingBase.CodedInputStream input)
            {
                HudHallControl res = new HudHallControl();
                int tag_num;
                
                // End of input is signalled by tag 0.
                while ((tag_num = input.readTag()) != 0)
                {
                    switch (tag_num)
                    {
                        // Tag 8 is field 1, varint.
                        case 8:
                            {
                              // WARNING: 
                              // Googles Protobuf reads messages data-pieces using readRawVarint32() -- 
                              // reference to the following command in 
                              // "...\protobuf-DEVELOPMENT\protobuf-net\CodedInputStream.cs"  
                              // 
                              // "            int32 value = (int32)ReadRawVarint32();"
                              //
                              // workflow sequence is as follows:
                              //    ELRONEX.Scba.Comm, which reads in the received bytes into a "buffer" byte array for processing, 
                              //    sends the "buffer" byte array to the VarintEncodingBase (an extendend version of PROTOBUF-NET). 
                              //    In the ParseFrom() method of the "newBuilder" object type, 
                              //    VarintEncodingBase decodes and converts the received bytes into 
                              //    desired data-type(s) -- referenced above.
                              //    
                              // Put variable decommentation here (i.e. object.property = (Google Protobuf Encoding)input.readMethod()
                                res.raising = (uint) input.readUInt32();
                                break;
                            }
                        // Tag 16 is field 2, varint.
                        case 16:
                            {
                              // WARNING: 
                              // Googles Protobuf reads messages data-pieces using readRawVarint32() -- 
                              // reference to the following command in 
                              // "...\protobuf-DEVELOPMENT\protobuf-net\CodedInputStream.cs"  
                              // 
                              // "            int32 value = (int32)ReadRawVarint32();"
                              //
                              // workflow sequence is as follows:
                              //    ELRONEX.Scba.Comm, which reads in the received bytes into a "buffer" byte array for processing, 
                              //    sends the "buffer" byte array to the VarintEncodingBase (an extendend version of PROTOBUF-NET). 
                              //    In the ParseFrom() method of the "newBuilder" object type, 
                              //    VarintEncodingBase decodes and converts the received bytes into 
                              //    desired data-type(s) -- referenced above.
                              //    
                              // Put variable decommentation here (i.e. object.property = (Google Protobuf Encoding)input.readMethod()
                                res.delayOff = (uint) input.readUInt32();
                                break;
                            }
                        
                        // Unrecognized fields are stored and written back by Write.
                        default:
                            {
                              res.ParseUnknownField(tag_num, input);
                              break;
                            }
                    }
                    /*Move to next tag, if unknown continue*/
                    continue;
                }
                /*Nothing else to do with unknown tags -- rebuild object (it's immutable)*/
                return res;
            }
            #endregion

            // HudHallControl Builder
            public sealed class HudHallControlBuilder : VarintEncodingBase.MessageBuilder<SystemConfiguration.HudHallControl>
            {
                // Abstract function implementation to trigger Default message-specific XOP message parsing method
                protected override SystemConfiguration.HudHallControl Parse(VarintEncodingBase.CodedInputStream input)
                {
                    // Builder entry point for HudHallControl.
                    return SystemConfiguration.HudHallControl.ParseHudHallControl(input);
                }
            }

        } // HudHallControl ends
        #endregion

        #region TicBacklightTiltDownBehavior

        // Ticbacklight Tilt Behavior
        public class TicBacklightTiltDownBehavior : VarintEncodingBase.Message
        {
            # region Members

            //Added to support synchronization of object properties used to build message (aka avoids errant sends)
            private static readonly object TicBacklightTiltDownBehaviorSyncLock = new object();
            //Added to support efficient serialization (this is helpful even in low transaction rate situations)
            private int memoizedSerializedSize = -1;

            /// <summary>
            /// True after a set or clear, until SerializedSize recounts.
            /// </summary>
            private bool updated;

            #endregion

            #region Definitions

            /// <summary>
            /// Field 1, tag 8.
            /// </summary>
            public const int BEHAVIOR_FIELD_NUMBER = 1;
            private BacklightTiltDownBehaviorType? m_behavior;

            /// <summary>
            /// Behavior
            /// </summary>
            public bool HasBehavior
            { get { return m_behavior != null; } }

            public BacklightTiltDownBehaviorType behavior
            {
              // An unset behavior reads as BACKLIGHT_TILT_DOWN_NEVER. Unlike the other messages,
              // it is then left out of the output entirely.
              get { return m_behavior ?? BacklightTiltDownBehaviorType.BACKLIGHT_TILT_DOWN_NEVER;} 
              set 
              { 
                // Assigning any value to an unset field counts as a change, so the field becomes
                // present and will be written.
                if (value != m_behavior) // Also checks for nulls
                { 
                  lock (TicBacklightTiltDownBehaviorSyncLock) 
                    { 
                      m_behavior = value; 
                      updated = true; 
                    }
                } 
              }
            }
            /// <summary>
            /// Removes field 1 from the output (HasBehavior becomes false) and invalidates the
            /// cached size.
            /// </summary>
            public void ClearBehavior() 
            { 
              lock (TicBacklightTiltDownBehaviorSyncLock)
                { 
                  m_behavior = null;
                  updated = true; 
                }
            }

            /// <summary>
            /// Field 2, tag 16.
            /// </summary>
            public const int DURATION_FIELD_NUMBER = 2;
            private uint? m_duration;

            /// <summary>
            /// Duration
            /// </summary>
            public bool HasDuration
            { get { return m_duration != null; } }

            /// <summary>
            /// Removes field 2 from the output and invalidates the cached size.
            /// </summary>
            public void ClearDuration() 
            { 
              lock (TicBacklightTiltDownBehaviorSyncLock)
                { 
                  m_duration = null;
                  updated = true; 
                }
            }

            public uint duration
            {
              // An unset duration reads as 0 but is not sent. Only an explicit assignment, even of
              // 0, makes it present.
              get { return m_duration ?? 0;} 
              set 
              { 
                // null compared with a value is not equal, so assigning 0 to an unset duration
                // still marks it present.
                if (value != m_duration) // Also checks for nulls
                { 
                  lock (TicBacklightTiltDownBehaviorSyncLock) 
                    { 
                      m_duration = value; 
                      updated = true; 
                    }
                } 
              }
            }

            #endregion

            #region Protobuf Generated Methods
            
            /// <summary>
            /// Writes only the present fields and any unknown fields, unframed. An object with
            /// nothing set and no unknown fields writes zero bytes.
            /// </summary>
            public override void WriteTo(Stream output)
            {
                lock (TicBacklightTiltDownBehaviorSyncLock)
                {
                  //Call into serializedSize will set memoizedSerializedSize when executed
                  int memoizedSerialized = SerializedSize();
                  //The virtual write method will take the output memoizedSerializedSize and pass it to the output.CodedOutputStream.newInstance constructor
                  //infront of the writeTo(...) methods used in write(...)
                  VarintEncodingBase.CodedOutputStream output_CodedOutputStream = VarintEncodingBase.CodedOutputStream.newInstance(output, memoizedSerialized);
                  //Call into write method to write message into output.CodedOutputStream 
                  Write(output_CodedOutputStream);
                  //Mimic behavior of Google Proto C# File generation (via .bat 
                  output_CodedOutputStream.flush();
                }
            }

            /// <summary>
            /// Frame layout is [length][address][body]. The length counts the address and the body.
            /// </summary>
            public override void WriteDelimitedTo(Stream output, int address)
            {
              // Google Proto C# File generation (via .bat to execute script) outputs to a MemoryStream,
              // convert to byte[] and send over SCBA socket-based Comm subsystem.
              lock (TicBacklightTiltDownBehaviorSyncLock)
              {
                //Call into UnknownFieldsSerializedSize which calls into SerializedSize() (SerializedSize() will set memoizedSerializedSize to this.SerializedSize()) and calculates size
                //of [Address][MessageLength][MessageContent] where [Address] and [MessageLength] are regular varint encoded non-negative signed integers and [MessageContent] is the actual message content 
                int memoizedSerialized = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
                int totalMemoizedSerialized = memoizedSerialized;
                // Adds the size of the length varint. Example: with no fields set and address 5,
                // the body is 0 bytes and the address is 1 byte, so the length is 1 and the total
                // is 2.
                totalMemoizedSerialized += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(memoizedSerialized);
                VarintEncodingBase.CodedOutputStream output_CodedOutputStream = VarintEncodingBase.CodedOutputStream.newInstance(output, totalMemoizedSerialized);
            
                //Preface file to be written to the filestream with the array length (no tag for this)
                output_CodedOutputStream.writeInt32NoTag(memoizedSerialized);
                //Preface file to be written to the filestream with the Address (no tag for this)
                output_CodedOutputStream.writeUInt32NoTag(address);
                //Call into write method to write message into output.CodedOutputStream 
                Write(output_CodedOutputStream);
                // Flush the stream contents to file (Basicially an endian flush)
                output_CodedOutputStream.flush();
              }
            }

            public override byte [] GetBytes()
            {
              // The static lock is shared by all instances and re-entered by WriteTo.
              lock (TicBacklightTiltDownBehaviorSyncLock)
              {
                byte[] data;
                using (MemoryStream stream = new MemoryStream())
                {
                    WriteTo(stream);
                    // Rewind after WriteTo before copying out.
                    stream.Seek(0, SeekOrigin.Begin);
                    data = new byte[stream.Length];
                    stream.Read(data, 0, (int)stream.Length); 
                }
                return data;               
              }
            }
            
            /// <summary>
            /// Returns the framed bytes for the given address.
            /// </summary>
            public override byte [] GetBytesDelimited(int address)
            {
                lock (TicBacklightTiltDownBehaviorSyncLock)
                {
                    byte[] data;
                    using (MemoryStream stream = new MemoryStream())
                    {
                        WriteDelimitedTo(stream, address);
                        stream.Seek(0, SeekOrigin.Begin);
                        data = new byte[stream.Length];
                        stream.Read(data, 0, (int)stream.Length);
                    }
                    return data;
                }
            }

            /// <summary>
            /// Each field is written only when present. The presence checks must match
            /// SerializedSize exactly, or the length prefix will be wrong.
            /// </summary>
            protected override void Write(VarintEncodingBase.CodedOutputStream output)
            {
              lock (TicBacklightTiltDownBehaviorSyncLock)
              {
                //virtual write methods to write out messages into output.CodedOutputStream 
                if (HasBehavior)
                {
                  output.writeEnum(1, (Int32) behavior);
                }
                if (HasDuration)
                {
                  output.writeUInt32(2, (Int32) duration);
                }
                base.WriteUnknownFields(output); 
              }
            }
            
            /// <summary>
            /// Counts only present fields, so the size depends on which fields were set or cleared.
            /// </summary>
            protected override int SerializedSize()
            {
              //Calls into method UnknownFieldsSerializedSize which calls into SerializedSize() which is the call this method is within.
              //The memeber method UnknownFieldsSerializedSize sets memoizedSerializedSize for the object and then calculates and includes in the reruned  
              //value the size of UnknownFieldsSerializedSize.
              int memoizedSerialized = base.UnknownFieldsSerializedSize; 
              //Check to see if memoizedSerializedSize returns a non-0 value and that the 'updated' flag is reset before proceeding
              int cachedSerializedSize = memoizedSerializedSize;
              // Reused only when computed and with no set or clear since.
              if ((cachedSerializedSize != -1) && (!updated))
              {
                  return cachedSerializedSize + memoizedSerialized;
              }
              //Lock for write here
              lock (TicBacklightTiltDownBehaviorSyncLock)
              {
                //Object is either new or has been updated recently (or is the first message attempted with SerializedSize() thus far in the codebase)
                //, actually calculate and set the size.
                cachedSerializedSize = 0;

                // Must use the same presence test as Write.
                if (HasBehavior)
                {
                  cachedSerializedSize += VarintEncodingBase.CodedOutputStream.computeEnumSize(1, (Int32) behavior);
                }
                //Added to support embedded TIC Backlight Tilt Behavior
                if (HasDuration)
                {
                  cachedSerializedSize += VarintEncodingBase.CodedOutputStream.computeUInt32Size(2, (Int32) duration);
                }
                memoizedSerializedSize = cachedSerializedSize;
                //Set the update
                updated = false;
              }
              return cachedSerializedSize + memoizedSerialized;
            }
            #endregion


            #region TicBacklightTiltDownBehavior Parsing and Constructor Methods
            /// <summary>
            /// Expects the bare body. Fields absent from it stay unset and are not re-sent.
            /// </summary>
            public static TicBacklightTiltDownBehavior ParseTicBacklightTiltDownBehavior(byte[] bytes)
            {
                return ParseTicBacklightTiltDownBehavior(VarintEncodingBase.CodedInputStream.newInstance(bytes));
            }
            public static TicBacklightTiltDownBehavior ParseTicBacklightTiltDownBehavior(byte[] bytes, int offset, int length)
            {
                return ParseTicBacklightTiltDownBehavior(VarintEncodingBase.CodedInputStream.newInstance(bytes, offset, length));
            }
            public static TicBacklightTiltDownBehavior ParseTicBacklightTiltDownBehavior(Stream stream)
            {
                return ParseTicBacklightTiltDownBehavior(VarintEncodingBase.CodedInputStream.newInstance(stream));
            }
            /// <summary>
            /// A parsed field becomes present, so re-serializing sends back exactly the fields
            /// received, plus any unknown ones.
            /// </summary>
            private static TicBacklightTiltDownBehavior ParseTicBacklightTiltDownBehavior(VarintEncodingBase.CodedInputStream input)
            {
                TicBacklightTiltDownBehavior res = new TicBacklightTiltDownBehavior();
                int tag_num;
                
                // Tag 0 ends the loop at the end of input.
                while ((tag_num = input.readTag()) != 0)
                {
                    switch (tag_num)
                    {
                        // Tag 8 is field 1, varint.
                        case 8:
                            {
                              // WARNING: 
                              // Googles Protobuf reads messages data-pieces using readRawVarint32() -- 
                              // reference to the following command in 
                              // "...\protobuf-DEVELOPMENT\protobuf-net\CodedInputStream.cs"  
                              // 
                              // "            int32 value = (int32)ReadRawVarint32();"
                              //
                              // workflow sequence is as follows:
                              //    ELRONEX.Scba.Comm, which reads in the received bytes into a "buffer" byte array for processing, 
                              //    sends the "buffer" byte array to the VarintEncodingBase (an extendend version of PROTOBUF-NET). 
                              //    In the ParseFrom() method of the "newBuilder" object type, 
                              //    VarintEncodingBase decodes and converts the received bytes into 
                              //    desired data-type(s) -- referenced above.
                              //    
                              // Put variable decommentation here (i.e. object.property = (Google Protobuf Encoding)input.readMethod()
                                res.behavior = (BacklightTiltDownBehaviorType)input.readEnum();
                                break;
                            }
                            //Added to support embedded TIC Backlight Tilt Behavior
                        case 16:
                            {
                              // WARNING: 
                              // Googles Protobuf reads messages data-pieces using readRawVarint32() -- 
                              // reference to the following command in 
                              // "...\protobuf-DEVELOPMENT\protobuf-net\CodedInputStream.cs"  
                              // 
                              // "            int32 value = (int32)ReadRawVarint32();"
                              //
                              // workflow sequence is as follows:
                              //    ELRONEX.Scba.Comm, which reads in the received bytes into a "buffer" byte array for processing, 
                              //    sends the "buffer" byte array to the VarintEncodingBase (an extendend version of PROTOBUF-NET). 
                              //    In the ParseFrom() method of the "newBuilder" object type, 
                              //    VarintEncodingBase decodes and converts the received bytes into 
                              //    desired data-type(s) -- referenced above.
                              //    
                              // Put variable decommentation here (i.e. object.property = (Google Protobuf Encoding)input.readMethod()
                                res.duration = (uint) input.readUInt32();
                                break;
                            }
                        // Unknown fields are kept and re-emitted.
                        default:
                            {
                              res.ParseUnknownField(tag_num, input);
                              break;
                            }
                    }
                    /*Move to next tag, if unknown continue*/
                    continue;
                }
                /*Nothing else to do with unknown tags -- rebuild object (it's immutable)*/
                return res;
            }
            #endregion

            // TicBacklightTiltDownBehavior Builder
            public sealed class TicBacklightTiltDownBehaviorBuilder : VarintEncodingBase.MessageBuilder<SystemConfiguration.TicBacklightTiltDownBehavior>
            {
                // Abstract function implementation to trigger HUD message-specific XOP message parsing method
                protected override SystemConfiguration.TicBacklightTiltDownBehavior Parse(VarintEncodingBase.CodedInputStream input)
                {
                    // Builder entry point for TicBacklightTiltDownBehavior.
                    return SystemConfiguration.TicBacklightTiltDownBehavior.ParseTicBacklightTiltDownBehavior(input);
                }
            }
        } // Ticbacklight Tilt Behavior ends
        #endregion

        #region ThermographyInfoType

        // ThermographyInfoType
        public partial class ThermographyInfoType : VarintEncodingBase.Message
        {
          #region Members

            //Added to support efficient serialization (this is helpful even in low transaction rate situations)
            private bool updated;
            # endregion

            #region Definitions

            /// <summary>
            /// Field 1, tag 8. The name is spelled this way throughout and must stay consistent
            /// with the members below.
            /// </summary>
            public const int OVERYLAY_FIELD_NUMBER = 1;
            private OperationalState? m_overylay;

            /// <summary>
            /// Overylay
            /// </summary>
            public bool HasOverylay
            { get { return m_overylay != null; } }

            public OperationalState overylay
            {
              // An unset overylay reads as DISABLED.
              get { return m_overylay ?? OperationalState.DISABLED;} 
              set 
              { 
                // The first assignment always counts as a change, because the unset value is null.
                if (value != m_overylay) // Also checks for nulls
                { 
                  lock (ThermographyInfoTypeSyncLock) 
                    { 
                      m_overylay = value; 
                      updated = true; 
                    }
                } 
              }
            }
            /// <summary>
            /// Makes overylay unset again and flags the object as changed.
            /// </summary>
            public void ClearOverylay() 
            { 
              lock (ThermographyInfoTypeSyncLock)
                { 
                  m_overylay = null;
                  updated = true; 
                }
            }

            /// <summary>
            /// Field 2, tag 16.
            /// </summary>
            public const int UNITS_FIELD_NUMBER = 2;
            private TemperatureUnitsType? m_units;

            /// <summary>
            /// Units
            /// </summary>
            public bool HasUnits
            { get { return m_units != null; } }

            public TemperatureUnitsType units
            {
              // Unset units read as TEMPERATURE_UNITS_FAHRENHEIT.
              get { return m_units ?? TemperatureUnitsType.TEMPERATURE_UNITS_FAHRENHEIT;} 
              set 
              { 
                // null differs from every value, so the first assignment always flags a change.
                if (value != m_units) // Also checks for nulls
                { 
                  lock (ThermographyInfoTypeSyncLock) 
                    { 
                      m_units = value; 
                      updated = true; 
                    }
                } 
              }
            }
            /// <summary>
            /// Makes units unset again and flags the object as changed.
            /// </summary>
            public void ClearUnits() 
            { 
              lock (ThermographyInfoTypeSyncLock)
                { 
                  m_units = null;
                  updated = true; 
                }
            }

            #endregion

            #region Protobuf Generated Methods

            
            /// <summary>
            /// Writes the body unframed, sized by SerializedSize before writing.
            /// </summary>
            public override void WriteTo(Stream output)
            {
                lock (ThermographyInfoTypeSyncLock)
                {
                  //Call into serializedSize will set memoizedSerializedSize when executed
                  int memoizedSerialized = SerializedSize();
                  //The virtual write method will take the output memoizedSerializedSize and pass it to the output.CodedOutputStream.newInstance constructor
                  //infront of the writeTo(...) methods used in write(...)
                  VarintEncodingBase.CodedOutputStream output_CodedOutputStream = VarintEncodingBase.CodedOutputStream.newInstance(output, memoizedSerialized);
                  //Call into write method to write message into output.CodedOutputStream 
                  Write(output_CodedOutputStream);
                  //Mimic behavior of Google Proto C# File generation (via .bat 
                  output_CodedOutputStream.flush();
                }
            }

            /// <summary>
            /// Frame layout is [length][address][body]. The length counts the address varint and
            /// the body, but not itself.
            /// </summary>
            public override void WriteDelimitedTo(Stream output, int address)
            {
              // Google Proto C# File generation (via .bat to execute script) outputs to a MemoryStream,
              // convert to byte[] and send over SCBA socket-based Comm subsystem.
              lock (ThermographyInfoTypeSyncLock)
              {
                //Call into UnknownFieldsSerializedSize which calls into SerializedSize() (SerializedSize() will set memoizedSerializedSize to this.SerializedSize()) and calculates size
                //of [Address][MessageLength][MessageContent] where [Address] and [MessageLength] are regular varint encoded non-negative signed integers and [MessageContent] is the actual message content 
                int memoizedSerialized = SerializedSize() + VarintEncodingBase.CodedOutputStream.computeUInt32SizeNoTag(address);
                int totalMemoizedSerialized = memoizedSerialized;
                // Adds the length varint's own size. A length of 128 or more needs 2 bytes instead
                // of 1.
                totalMemoizedSerialized += VarintEncodingBase.CodedOutputStream.computeInt32SizeNoTag(memoizedSerialized);
                VarintEncodingBase.CodedOutputStream output_CodedOutputStream = VarintEncodingBase.CodedOutputStream.newInstance(output, totalMemoizedSerialized);
            
                //Preface file to be written to the filestream with the array length (no tag for this)
                output_CodedOutputStream.writeInt32NoTag(memoizedSerialized);
                //Preface file to be written to the filestream with the Address (no tag for this)
                output_CodedOutputStream.writeUInt32NoTag(address);
                //Call into write method to write message into output.CodedOutputStream 
                Write(output_CodedOutputStream);
                // Flush the stream contents to file (Basicially an endian flush)
                output_CodedOutputStream.flush();
              }
            }

            public override byte [] GetBytes()
            {
              // The lock is re-entered by WriteTo on the same thread.
              lock (ThermographyInfoTypeSyncLock)
              {
                byte[] data;
                using (MemoryStream stream = new MemoryStream())
                {
                    WriteTo(stream);
                    // Rewind so the copy starts at the first byte WriteTo produced.
                    stream.Seek(0, SeekOrigin.Begin);
                    data = new byte[stream.Length];
                    stream.Read(data, 0, (int)stream.Length); 
                }
                return data;               
              }
            }
            #endregion

        }
        #endregion

    }
}
#pragma warning restore 1591
