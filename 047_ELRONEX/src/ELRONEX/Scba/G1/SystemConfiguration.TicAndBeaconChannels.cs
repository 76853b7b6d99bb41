/*
 * Serializes and parses four small configuration messages nested in SystemConfiguration:
 * ThermographyInfoType with its overylay and units enums, five TicPalettes slots, a main plus four
 * alternative beacon channels, and a primary/secondary antenna pair. The palette, channel and
 * antenna messages keep each optional field in a nullable, and its Has* flag decides whether Write
 * emits it. Setters and Clear methods raise a per-instance updated flag so that SerializedSize
 * recounts its cached length instead of returning a stale one. Output goes through Write, either
 * bare via WriteTo or framed by WriteDelimitedTo as a varint size, a varint address and the body,
 * and the GetBytes variants capture that output into arrays. Parsing reads tags until readTag
 * returns 0, sends known field tags to the setters, and passes every other tag to the
 * unknown-field store.
 */
using System;
using VarintEncodingBase;

namespace ELRONEX.Scba.G1
{
    public partial class SystemConfiguration : Message
    {
        public partial class ThermographyInfoType : Message
        {
            /// <summary>
            /// Static, so one lock covers every ThermographyInfoType instance, and serializing any
            /// one instance blocks the others.
            /// </summary>
            private static readonly object ThermographyInfoTypeSyncLock = new object();

            /// <summary>
            /// Captures the framed output of WriteDelimitedTo in a new array. The memory stream is
            /// rewound before reading because writing leaves its position at the end, where Read
            /// would copy nothing. Write takes the same lock again while this method holds it,
            /// which works because C# locks are reentrant for the thread that holds them.
            /// </summary>
            public override byte[] GetBytesDelimited(int address)
            {
                lock (ThermographyInfoTypeSyncLock)
                {
                    byte[] result;
                    using (var stream = new System.IO.MemoryStream())
                    {
                        WriteDelimitedTo(stream, address);
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        result = new byte[stream.Length];
                        stream.Read(result, 0, (int)stream.Length);
                    }
                    return result;
                }
            }

            /// <summary>
            /// Emits only the fields whose Has flag is set, in field order 1 then 2, each as a tag
            /// followed by the varint enum value. It then appends any unknown fields kept from
            /// parsing, so those fields survive a parse-and-write round trip. The set of fields
            /// written here must match what SerializedSize counts, because the writers build their
            /// coded stream from that count.
            /// </summary>
            protected override void Write(CodedOutputStream output)
            {
                lock (ThermographyInfoTypeSyncLock)
                {
                    if (HasOverylay)
                    {
                        output.writeEnum(1, (int)overylay);
                    }
                    if (HasUnits)
                    {
                        output.writeEnum(2, (int)units);
                    }
                    WriteUnknownFields(output);
                }
            }

            /// <summary>
            /// Cached body length without unknown fields. The value -1 means nothing has been
            /// counted yet, which forces the first SerializedSize call to do a full count.
            /// </summary>
            private int memoizedSerializedSize = -1;
            /// <summary>
            /// Returns the cached count when one exists and no setter has raised updated; otherwise
            /// it recounts under the lock. Unknown-field bytes are read fresh on every call and are
            /// never part of the cache. Example: overylay set to an enum value below 128 and units
            /// unset gives 1 tag byte plus 1 value byte, so 2, plus the unknown-field size.
            /// </summary>
            protected override int SerializedSize()
            {
                int sizeOfUnknownFields = UnknownFieldsSerializedSize;
                int size = memoizedSerializedSize;
                if (size != -1 && !updated)
                {
                    return size + sizeOfUnknownFields;
                }
                lock (ThermographyInfoTypeSyncLock)
                {
                    size = 0;
                    if (HasOverylay)
                    {
                        size += CodedOutputStream.computeEnumSize(1, (int)overylay);
                    }
                    if (HasUnits)
                    {
                        size += CodedOutputStream.computeEnumSize(2, (int)units);
                    }
                    memoizedSerializedSize = size;
                    // Lowering updated here is what lets later calls take the cached path until
                    // another setter or Clear call runs.
                    updated = false;
                }
                return size + sizeOfUnknownFields;
            }

            /// <summary>
            /// Lets MessageBuilder&lt;ThermographyInfoType&gt; parse this type. Because the class
            /// is nested, it may forward to the private CodedInputStream overload.
            /// </summary>
            public sealed class ThermographyInfoTypeBuilder : MessageBuilder<ThermographyInfoType>
            {
                protected override ThermographyInfoType Parse(CodedInputStream input)
                {
                    return ParseThermographyInfoType(input);
                }
            }
            
            /// <summary>
            /// The three public overloads differ only in how the CodedInputStream is created: from
            /// a whole array, from length bytes starting at offset, or from a stream. All three
            /// then parse the same way.
            /// </summary>
            public static ThermographyInfoType ParseThermographyInfoType(byte[] bytes)
            {
                return ParseThermographyInfoType(CodedInputStream.newInstance(bytes));
            }

            public static ThermographyInfoType ParseThermographyInfoType(byte[] bytes, int offset, int length)
            {
                return ParseThermographyInfoType(CodedInputStream.newInstance(bytes, offset, length));
            }
            
            public static ThermographyInfoType ParseThermographyInfoType(System.IO.Stream stream)
            {
                return ParseThermographyInfoType(CodedInputStream.newInstance(stream));
            }

            /// <summary>
            /// Starts from a new default instance and reads tags until readTag returns 0. A tag is
            /// the field number times 8 plus wire type 0 (varint), so 8 is field 1 and 16 is field
            /// 2. A repeated tag overwrites the earlier value, so the last one wins. Any other tag,
            /// including a known field sent with a different wire type, goes to ParseUnknownField.
            /// Values are cast straight to the enum, so a number with no named member is kept as it
            /// is.
            /// </summary>
            private static ThermographyInfoType ParseThermographyInfoType(CodedInputStream input)
            {
                ThermographyInfoType result = new ThermographyInfoType();
                for (int tag = input.readTag(); tag != 0; tag = input.readTag())
                {
                    switch (tag)
                    {
                        case 8:
                            {
                                result.overylay = (OperationalState)input.readEnum();
                                break;
                            }
                        case 16:
                            {
                                result.units = (TemperatureUnitsType)input.readEnum();
                                break;
                            }
                        default:
                            {
                                result.ParseUnknownField(tag, input);
                                break;
                            }
                    }
                }
                return result;
            }
        }

        
        /// <summary>
        /// Holds five optional palette slots as fields 1 to 5; each slot is unset until assigned
        /// and reads back as TIC_PALETTE_WHITE_HOT while unset. TicUserPalettesSyncLock is static
        /// and shared by all instances, whereas updated and memoizedSerializedSize belong to each
        /// instance.
        /// </summary>
        public class TicUserPalettes : Message
        {
            private static readonly object TicUserPalettesSyncLock = new object();
            /// <summary>
            /// Dirty flag for the size cache. Any setter that changes a value raises it, every
            /// Clear call raises it, and SerializedSize lowers it after recounting. While it is
            /// true, the cached size is ignored.
            /// </summary>
            private bool updated;

            /// <summary>
            /// Field number of the default slot. Write, SerializedSize and the parse switch use the
            /// literals 1 and 8 rather than this constant, so renumbering the field means editing
            /// all of them.
            /// </summary>
            public const int TICUSERPALETTEDEFAULT_FIELD_NUMBER = 1;
            /// <summary>
            /// Null means the slot was never set or has been cleared, and only then is field 1 left
            /// out of the output.
            /// </summary>
            private Nullable<TicPalettes> m_ticUserPaletteDefault = null;
            public bool HasTicUserPaletteDefault { get { return m_ticUserPaletteDefault != null; } }
            public TicPalettes ticUserPaletteDefault
            {
                // Reading an unset slot gives TIC_PALETTE_WHITE_HOT, so callers need
                // HasTicUserPaletteDefault to tell an unset slot from an explicit white-hot
                // choice. An explicit choice is still written.
                get { return m_ticUserPaletteDefault ?? TicPalettes.TIC_PALETTE_WHITE_HOT; }
                set
                {
                    // The comparison is lifted over the nullable, so assigning to an unset slot
                    // always counts as a change, even when the value equals the default. The slot
                    // then becomes present and is written. Assigning the same value again leaves
                    // updated alone and keeps the cached size.
                    if (m_ticUserPaletteDefault != value)
                    {
                        lock (TicUserPalettesSyncLock)
                        {
                            m_ticUserPaletteDefault = value;
                            updated = true;
                        }
                    }
                }
            }
            /// <summary>
            /// Raises updated even when the slot was already null, so the next SerializedSize call
            /// recounts.
            /// </summary>
            public void ClearTicUserPaletteDefault()
            {
                lock (TicUserPalettesSyncLock)
                {
                    m_ticUserPaletteDefault = null;
                    updated = true;
                }
            }

            /// <summary>
            /// Slots 2 to 5 follow the same pattern as the default slot: a nullable backing field,
            /// white-hot on read while unset, a Has flag, a setter that acts only on a change, and
            /// a Clear method that raises updated. Their field numbers 2 to 5 pair with tags 16,
            /// 24, 32 and 40 in the parser.
            /// </summary>
            public const int TICUSERPALETTE2_FIELD_NUMBER = 2;
            private Nullable<TicPalettes> m_ticUserPalette2 = null;
            public bool HasTicUserPalette2 { get { return m_ticUserPalette2 != null; } }
            public TicPalettes ticUserPalette2
            {
                get { return m_ticUserPalette2 ?? TicPalettes.TIC_PALETTE_WHITE_HOT; }
                set
                {
                    if (m_ticUserPalette2 != value)
                    {
                        lock (TicUserPalettesSyncLock)
                        {
                            m_ticUserPalette2 = value;
                            updated = true;
                        }
                    }
                }
            }

            public void ClearTicUserPalette2()
            {
                lock (TicUserPalettesSyncLock)
                {
                    m_ticUserPalette2 = null;
                    updated = true;
                }
            }

            /// <summary>
            /// Field 3, written as tag 24 (3 × 8 + 0).
            /// </summary>
            public const int TICUSERPALETTE3_FIELD_NUMBER = 3;
            private Nullable<TicPalettes> m_ticUserPalette3 = null;
            public bool HasTicUserPalette3 { get { return m_ticUserPalette3 != null; } }
            public TicPalettes ticUserPalette3
            {
                get { return m_ticUserPalette3 ?? TicPalettes.TIC_PALETTE_WHITE_HOT; }
                set
                {
                    if (m_ticUserPalette3 != value)
                    {
                        lock (TicUserPalettesSyncLock)
                        {
                            m_ticUserPalette3 = value;
                            updated = true;
                        }
                    }
                }
            }

            public void ClearTicUserPalette3()
            {
                lock (TicUserPalettesSyncLock)
                {
                    m_ticUserPalette3 = null;
                    updated = true;
                }
            }

            /// <summary>
            /// Field 4, written as tag 32.
            /// </summary>
            public const int TICUSERPALETTE4_FIELD_NUMBER = 4;
            private Nullable<TicPalettes> m_ticUserPalette4 = null;
            public bool HasTicUserPalette4 { get { return m_ticUserPalette4 != null; } }
            public TicPalettes ticUserPalette4
            {
                get { return m_ticUserPalette4 ?? TicPalettes.TIC_PALETTE_WHITE_HOT; }
                set
                {
                    if (m_ticUserPalette4 != value)
                    {
                        lock (TicUserPalettesSyncLock)
                        {
                            m_ticUserPalette4 = value;
                            updated = true;
                        }
                    }
                }
            }

            public void ClearTicUserPalette4()
            {
                lock (TicUserPalettesSyncLock)
                {
                    m_ticUserPalette4 = null;
                    updated = true;
                }
            }

            /// <summary>
            /// Field 5, written as tag 40.
            /// </summary>
            public const int TICUSERPALETTE5_FIELD_NUMBER = 5;
            private Nullable<TicPalettes> m_ticUserPalette5 = null;
            public bool HasTicUserPalette5 { get { return m_ticUserPalette5 != null; } }
            public TicPalettes ticUserPalette5
            {
                get { return m_ticUserPalette5 ?? TicPalettes.TIC_PALETTE_WHITE_HOT; }
                set
                {
                    if (m_ticUserPalette5 != value)
                    {
                        lock (TicUserPalettesSyncLock)
                        {
                            m_ticUserPalette5 = value;
                            updated = true;
                        }
                    }
                }
            }

            public void ClearTicUserPalette5()
            {
                lock (TicUserPalettesSyncLock)
                {
                    m_ticUserPalette5 = null;
                    updated = true;
                }
            }


            /// <summary>
            /// Writes the bare body with no size or address prefix. The size is computed first
            /// because the coded stream is created with it. flush must follow Write so that
            /// buffered bytes reach output. This method does not close output.
            /// </summary>
            public override void WriteTo(System.IO.Stream output)
            {
                lock (TicUserPalettesSyncLock)
                {
                    int length = SerializedSize();
                    CodedOutputStream stream = CodedOutputStream.newInstance(output, length);
                    Write(stream);
                    stream.flush();
                }
            }
            
            /// <summary>
            /// Frames the body as a varint size, then a varint address, then the fields. size
            /// counts the address bytes plus the body but not its own prefix. Example: a 4-byte
            /// body with address 5 gives size 4 + 1 = 5, and encoding 5 takes one more byte, so
            /// totalBytes is 6, laid out as 05 05 followed by the body. An address of 200 needs 2
            /// bytes, making size 6 and totalBytes 7.
            /// </summary>
            public override void WriteDelimitedTo(System.IO.Stream output, int address)
            {
                lock (TicUserPalettesSyncLock)
                {
                    int bodylength = SerializedSize();
                    int size = bodylength + CodedOutputStream.computeUInt32SizeNoTag(address);
                    int totalBytes = size + CodedOutputStream.computeInt32SizeNoTag(size);
                    CodedOutputStream stream = CodedOutputStream.newInstance(output, totalBytes);
                    stream.writeInt32NoTag(size);
                    stream.writeUInt32NoTag(address);
                    Write(stream);
                    stream.flush();
                }
            }

            /// <summary>
            /// Returns exactly the bytes WriteTo produces. The rewind is needed because writing
            /// leaves the memory stream at its end. The nested locks in WriteTo and Write do not
            /// block, since the current thread already holds this lock.
            /// </summary>
            public override byte[] GetBytes()
            {
                lock (TicUserPalettesSyncLock)
                {
                    byte[] result;
                    using (var stream = new System.IO.MemoryStream())
                    {
                        WriteTo(stream);
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        result = new byte[stream.Length];
                        stream.Read(result, 0, (int)stream.Length);
                    }
                    return result;
                }
            }

            /// <summary>
            /// Same capture as GetBytes but of the framed form, so the array starts with the size
            /// and address prefixes.
            /// </summary>
            public override byte[] GetBytesDelimited(int address)
            {
                lock (TicUserPalettesSyncLock)
                {
                    byte[] result;
                    using (var stream = new System.IO.MemoryStream())
                    {
                        WriteDelimitedTo(stream, address);
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        result = new byte[stream.Length];
                        stream.Read(result, 0, (int)stream.Length);
                    }
                    return result;
                }
            }

            /// <summary>
            /// Fields go out in ascending order 1 to 5, each only when its Has flag is set,
            /// followed by the unknown fields. Any field added here must also be counted in
            /// SerializedSize, or the coded stream created from that count will not match what is
            /// written.
            /// </summary>
            protected override void Write(CodedOutputStream output)
            {
                lock (TicUserPalettesSyncLock)
                {
                    if (HasTicUserPaletteDefault)
                    {
                        output.writeEnum(1, (int)ticUserPaletteDefault);
                    }
                    if (HasTicUserPalette2)
                    {
                        output.writeEnum(2, (int)ticUserPalette2);
                    }
                    if (HasTicUserPalette3)
                    {
                        output.writeEnum(3, (int)ticUserPalette3);
                    }
                    if (HasTicUserPalette4)
                    {
                        output.writeEnum(4, (int)ticUserPalette4);
                    }
                    if (HasTicUserPalette5)
                    {
                        output.writeEnum(5, (int)ticUserPalette5);
                    }
                    WriteUnknownFields(output);
                }
            }

            /// <summary>
            /// Body length without unknown fields, or -1 until the first count.
            /// </summary>
            private int memoizedSerializedSize = -1;
            /// <summary>
            /// Uses the cache only when it exists and updated is false; otherwise it recounts under
            /// the lock. Each set slot costs one tag byte plus its varint value, so three slots set
            /// to values under 128 give 3 × 2 = 6 bytes. Unknown-field bytes are added on every
            /// return rather than cached, so they always reflect the current store.
            /// </summary>
            protected override int SerializedSize()
            {
                int sizeOfUnknownFields = UnknownFieldsSerializedSize;
                int size = memoizedSerializedSize;
                if (size != -1 && !updated)
                {
                    return size + sizeOfUnknownFields;
                }
                lock (TicUserPalettesSyncLock)
                {
                    size = 0;
                    if (HasTicUserPaletteDefault)
                    {
                        size += CodedOutputStream.computeEnumSize(1, (int)ticUserPaletteDefault);
                    }
                    if (HasTicUserPalette2)
                    {
                        size += CodedOutputStream.computeEnumSize(2, (int)ticUserPalette2);
                    }
                    if (HasTicUserPalette3)
                    {
                        size += CodedOutputStream.computeEnumSize(3, (int)ticUserPalette3);
                    }
                    if (HasTicUserPalette4)
                    {
                        size += CodedOutputStream.computeEnumSize(4, (int)ticUserPalette4);
                    }
                    if (HasTicUserPalette5)
                    {
                        size += CodedOutputStream.computeEnumSize(5, (int)ticUserPalette5);
                    }
                    memoizedSerializedSize = size;
                    updated = false;
                }
                return size + sizeOfUnknownFields;
            }

            /// <summary>
            /// Lets MessageBuilder&lt;TicUserPalettes&gt; parse this type; it is nested, so it can
            /// reach the private coded-stream parser.
            /// </summary>
            public sealed class TicUserPalettesBuilder : MessageBuilder<TicUserPalettes>
            {
                protected override TicUserPalettes Parse(CodedInputStream input)
                {
                    return ParseTicUserPalettes(input);
                }
            }

            /// <summary>
            /// The array, slice and stream overloads only build the CodedInputStream and then share
            /// the private parser.
            /// </summary>
            public static TicUserPalettes ParseTicUserPalettes(byte[] bytes)
            {
                return ParseTicUserPalettes(CodedInputStream.newInstance(bytes));
            }

            public static TicUserPalettes ParseTicUserPalettes(byte[] bytes, int offset, int length)
            {
                return ParseTicUserPalettes(CodedInputStream.newInstance(bytes, offset, length));
            }

            public static TicUserPalettes ParseTicUserPalettes(System.IO.Stream stream)
            {
                var input = CodedInputStream.newInstance(stream);
                return ParseTicUserPalettes(input);
            }

            /// <summary>
            /// Tags 8, 16, 24, 32 and 40 are fields 1 to 5 with varint wire type. Values go through
            /// the setters, so every parsed field raises updated and the first SerializedSize call
            /// recounts. A field seen twice keeps its last value. Any other tag is handed to
            /// ParseUnknownField, so WriteUnknownFields can write it back later.
            /// </summary>
            private static TicUserPalettes ParseTicUserPalettes(CodedInputStream input)
            {
                TicUserPalettes result = new TicUserPalettes();
                for (int tag = input.readTag(); tag != 0; tag = input.readTag())
                {
                    switch (tag)
                    {
                        case 8:
                            {
                                result.ticUserPaletteDefault = (TicPalettes)input.readEnum();
                                break;
                            }
                        case 16:
                            {
                                result.ticUserPalette2 = (TicPalettes)input.readEnum();
                                break;
                            }
                        case 24:
                            {
                                result.ticUserPalette3 = (TicPalettes)input.readEnum();
                                break;
                            }
                        case 32:
                            {
                                result.ticUserPalette4 = (TicPalettes)input.readEnum();
                                break;
                            }
                        case 40:
                            {
                                result.ticUserPalette5 = (TicPalettes)input.readEnum();
                                break;
                            }
                        default:
                            {
                                result.ParseUnknownField(tag, input);
                                break;
                            }
                    }
                }

                return result;
            }

        }


        /// <summary>
        /// Holds a main channel and four alternatives as optional unsigned fields 1 to 5. Unset
        /// fields read as 0 and are left out of the output, while an explicitly assigned 0 counts
        /// as present and is written. Serialization, size caching and locking follow the same
        /// scheme as TicUserPalettes, with a separate static lock shared by all BeaconChannelList
        /// instances.
        /// </summary>
        public class BeaconChannelList : Message
        {
            private static readonly object BeaconChannelListSyncLock = new object();
            /// <summary>
            /// Raised by changing setters and by every Clear call, and lowered after SerializedSize
            /// recounts.
            /// </summary>
            private bool updated;

            /// <summary>
            /// Write, SerializedSize and the parser use the literal numbers and tags rather than
            /// these constants, so a renumbering must be made in all of them.
            /// </summary>
            public const int CHANNELMAIN_FIELD_NUMBER = 1;
            /// <summary>
            /// Null until set, or again after ClearChannelMain; the getter maps null to 0.
            /// </summary>
            private Nullable<uint> m_channelMain = null;
            public bool HasChannelMain { get { return m_channelMain != null; } }
            public void ClearChannelMain()
            {
                lock (BeaconChannelListSyncLock)
                {
                    m_channelMain = null;
                    updated = true;
                }
            }
            public uint channelMain
            {
                get { return m_channelMain ?? 0; }
                set
                {
                    // Assigning 0 to an unset field counts as a change, so the field becomes
                    // present and is written as tag 8 with value 0, which takes two bytes.
                    if (m_channelMain != value)
                    {
                        lock (BeaconChannelListSyncLock)
                        {
                            m_channelMain = value;
                            updated = true;
                        }
                    }
                }
            }

            /// <summary>
            /// Alternatives 1 to 4 use field numbers 2 to 5, matching tags 16, 24, 32 and 40 in the
            /// parser, and behave exactly like channelMain.
            /// </summary>
            public const int CHANNELALTERNATIVE1_FIELD_NUMBER = 2;
            private Nullable<uint> m_channelAlternative1 = null;
            public bool HasChannelAlternative1 { get { return m_channelAlternative1 != null; } }
            public void ClearChannelAlternative1()
            {
                lock (BeaconChannelListSyncLock)
                {
                    m_channelAlternative1 = null;
                    updated = true;
                }
            }
            public uint channelAlternative1
            {
                get { return m_channelAlternative1 ?? 0; }
                set
                {
                    if (m_channelAlternative1 != value)
                    {
                        lock (BeaconChannelListSyncLock)
                        {
                            m_channelAlternative1 = value;
                            updated = true;
                        }
                    }
                }
            }

            public const int CHANNELALTERNATIVE2_FIELD_NUMBER = 3;
            private Nullable<uint> m_channelAlternative2 = null;
            public bool HasChannelAlternative2 { get { return m_channelAlternative2 != null; } }
            public void ClearChannelAlternative2()
            {
                lock (BeaconChannelListSyncLock)
                {
                    m_channelAlternative2 = null;
                    updated = true;
                }
            }
            public uint channelAlternative2
            {
                get { return m_channelAlternative2 ?? 0; }
                set
                {
                    if (m_channelAlternative2 != value)
                    {
                        lock (BeaconChannelListSyncLock)
                        {
                            m_channelAlternative2 = value;
                            updated = true;
                        }
                    }
                }
            }

            public const int CHANNELALTERNATIVE3_FIELD_NUMBER = 4;
            private Nullable<uint> m_channelAlternative3 = null;
            public bool HasChannelAlternative3 { get { return m_channelAlternative3 != null; } }
            public void ClearChannelAlternative3()
            {
                lock (BeaconChannelListSyncLock)
                {
                    m_channelAlternative3 = null;
                    updated = true;
                }
            }
            public uint channelAlternative3
            {
                get { return m_channelAlternative3 ?? 0; }
                set
                {
                    if (m_channelAlternative3 != value)
                    {
                        lock (BeaconChannelListSyncLock)
                        {
                            m_channelAlternative3 = value;
                            updated = true;
                        }
                    }
                }
            }

            public const int CHANNELALTERNATIVE4_FIELD_NUMBER = 5;
            private Nullable<uint> m_channelAlternative4 = null;
            public bool HasChannelAlternative4 { get { return m_channelAlternative4 != null; } }
            public void ClearChannelAlternative4()
            {
                lock (BeaconChannelListSyncLock)
                {
                    m_channelAlternative4 = null;
                    updated = true;
                }
            }
            public uint channelAlternative4
            {
                get { return m_channelAlternative4 ?? 0; }
                set
                {
                    if (m_channelAlternative4 != value)
                    {
                        lock (BeaconChannelListSyncLock)
                        {
                            m_channelAlternative4 = value;
                            updated = true;
                        }
                    }
                }
            }


            /// <summary>
            /// Bare body, using the same order of size, then Write, then flush as the other WriteTo
            /// methods.
            /// </summary>
            public override void WriteTo(System.IO.Stream output)
            {
                lock (BeaconChannelListSyncLock)
                {
                    int length = SerializedSize();
                    CodedOutputStream stream = CodedOutputStream.newInstance(output, length);
                    Write(stream);
                    stream.flush();
                }
            }
            
            /// <summary>
            /// The prefix is the varint length of address plus body, followed by the varint
            /// address. Example: channelMain 1 and channelAlternative1 300 give a body of 2 + 3 = 5
            /// bytes. With address 1, size is 6 and totalBytes is 7.
            /// </summary>
            public override void WriteDelimitedTo(System.IO.Stream output, int address)
            {
                lock (BeaconChannelListSyncLock)
                {
                    int bodylength = SerializedSize();
                    int size = bodylength + CodedOutputStream.computeUInt32SizeNoTag(address);
                    int totalBytes = size + CodedOutputStream.computeInt32SizeNoTag(size);
                    CodedOutputStream stream = CodedOutputStream.newInstance(output, totalBytes);
                    stream.writeInt32NoTag(size);
                    stream.writeUInt32NoTag(address);
                    Write(stream);
                    stream.flush();
                }
            }

            /// <summary>
            /// Copies the WriteTo output out of a memory stream, rewinding first so that Read
            /// starts at the beginning.
            /// </summary>
            public override byte[] GetBytes()
            {
                lock (BeaconChannelListSyncLock)
                {
                    byte[] result;
                    using (var stream = new System.IO.MemoryStream())
                    {
                        WriteTo(stream);
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        result = new byte[stream.Length];
                        stream.Read(result, 0, (int)stream.Length);
                    }
                    return result;
                }
            }

            /// <summary>
            /// Framed counterpart of GetBytes; the array begins with the size and address varints.
            /// </summary>
            public override byte[] GetBytesDelimited(int address)
            {
                lock (BeaconChannelListSyncLock)
                {
                    byte[] result;
                    using (var stream = new System.IO.MemoryStream())
                    {
                        WriteDelimitedTo(stream, address);
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        result = new byte[stream.Length];
                        stream.Read(result, 0, (int)stream.Length);
                    }
                    return result;
                }
            }

            /// <summary>
            /// Fields are written in number order, each only when its Has flag is set, then the
            /// unknown fields. An explicit 0 is therefore written, because presence rather than
            /// value decides.
            /// </summary>
            protected override void Write(CodedOutputStream output)
            {
                lock (BeaconChannelListSyncLock)
                {
                    if (HasChannelMain)
                    {
                        output.writeUInt32(1, (int)channelMain);
                    }
                    if (HasChannelAlternative1)
                    {
                        output.writeUInt32(2, (int)channelAlternative1);
                    }
                    if (HasChannelAlternative2)
                    {
                        output.writeUInt32(3, (int)channelAlternative2);
                    }
                    if (HasChannelAlternative3)
                    {
                        output.writeUInt32(4, (int)channelAlternative3);
                    }
                    if (HasChannelAlternative4)
                    {
                        output.writeUInt32(5, (int)channelAlternative4);
                    }
                    WriteUnknownFields(output);
                }
            }

            /// <summary>
            /// Body length without unknown fields, or -1 until the first count.
            /// </summary>
            private int memoizedSerializedSize = -1;
            /// <summary>
            /// Each set field costs one tag byte plus its varint length: values 0 to 127 take one
            /// byte, 128 to 16383 take two, and 16384 to 2097151 take three. Example: channelMain 5
            /// and channelAlternative4 20000 give 2 + 4 = 6, plus the unknown-field bytes.
            /// </summary>
            protected override int SerializedSize()
            {
                int sizeOfUnknownFields = UnknownFieldsSerializedSize;
                int size = memoizedSerializedSize;
                if (size != -1 && !updated)
                {
                    return size + sizeOfUnknownFields;
                }
                lock (BeaconChannelListSyncLock)
                {
                    size = 0;
                    if (HasChannelMain)
                    {
                        size += CodedOutputStream.computeUInt32Size(1, (int)channelMain);
                    }
                    if (HasChannelAlternative1)
                    {
                        size += CodedOutputStream.computeUInt32Size(2, (int)channelAlternative1);
                    }
                    if (HasChannelAlternative2)
                    {
                        size += CodedOutputStream.computeUInt32Size(3, (int)channelAlternative2);
                    }
                    if (HasChannelAlternative3)
                    {
                        size += CodedOutputStream.computeUInt32Size(4, (int)channelAlternative3);
                    }
                    if (HasChannelAlternative4)
                    {
                        size += CodedOutputStream.computeUInt32Size(5, (int)channelAlternative4);
                    }
                    memoizedSerializedSize = size;
                    // From here on, calls return the cached count until a setter or Clear call
                    // raises updated again.
                    updated = false;
                }
                return size + sizeOfUnknownFields;
            }

            /// <summary>
            /// Lets MessageBuilder&lt;BeaconChannelList&gt; parse this type through the private
            /// coded-stream overload.
            /// </summary>
            public sealed class BeaconChannelListBuilder : MessageBuilder<BeaconChannelList>
            {
                protected override BeaconChannelList Parse(CodedInputStream input)
                {
                    return ParseBeaconChannelList(input);
                }
            }

            /// <summary>
            /// The three overloads differ only in where the CodedInputStream reads from.
            /// </summary>
            public static BeaconChannelList ParseBeaconChannelList(byte[] bytes)
            {
                return ParseBeaconChannelList(CodedInputStream.newInstance(bytes));
            }

            public static BeaconChannelList ParseBeaconChannelList(byte[] bytes, int offset, int length)
            {
                return ParseBeaconChannelList(CodedInputStream.newInstance(bytes, offset, length));
            }

            public static BeaconChannelList ParseBeaconChannelList(System.IO.Stream stream)
            {
                var input = CodedInputStream.newInstance(stream);
                return ParseBeaconChannelList(input);
            }

            /// <summary>
            /// Values are read as 32-bit varints and stored through the setters, which raises
            /// updated. Duplicates keep the last value, and any other tag goes to
            /// ParseUnknownField.
            /// </summary>
            private static BeaconChannelList ParseBeaconChannelList(CodedInputStream input)
            {
                BeaconChannelList result = new BeaconChannelList();
                for (int tag = input.readTag(); tag != 0; tag = input.readTag())
                {
                    switch (tag)
                    {
                        case 8:
                            {
                                result.channelMain = (uint)input.readUInt32();
                                break;
                            }
                        case 16:
                            {
                                result.channelAlternative1 = (uint)input.readUInt32();
                                break;
                            }
                        case 24:
                            {
                                result.channelAlternative2 = (uint)input.readUInt32();
                                break;
                            }
                        case 32:
                            {
                                result.channelAlternative3 = (uint)input.readUInt32();
                                break;
                            }
                        case 40:
                            {
                                result.channelAlternative4 = (uint)input.readUInt32();
                                break;
                            }
                        default:
                            {
                                result.ParseUnknownField(tag, input);
                                break;
                            }
                    }
                }

                return result;
            }

        }
        
        
        public partial class BeaconAntenna : Message
        {
            /// <summary>
            /// Per-instance dirty flag for the size cache. The setters and Clear methods raise it,
            /// and SerializedSize lowers it after a recount.
            /// </summary>
            private bool updated;

            /// <summary>
            /// primary is field 1 (tag 8) and secondary is field 2 (tag 16); Write and
            /// SerializedSize use those literals.
            /// </summary>
            public const int PRIMARY_FIELD_NUMBER = 1;
            /// <summary>
            /// Null until set or cleared, and read as 0 while null.
            /// </summary>
            private Nullable<uint> m_primary = null;
            public bool HasPrimary { get { return m_primary != null; } }
            public void ClearPrimary()
            {
                lock (BeaconAntennaSyncLock)
                {
                    m_primary = null;
                    updated = true;
                }
            }
            public uint primary
            {
                get { return m_primary ?? 0; }
                set 
                {
                    // A first assignment, even of 0, makes the field present, so it is written
                    // afterwards; repeating the same value changes nothing.
                    if (m_primary != value)
                    {
                        lock (BeaconAntennaSyncLock)
                        {
                            m_primary = value;
                            updated = true;
                        }
                    }
                }
            }

            public const int SECONDARY_FIELD_NUMBER = 2;
            private Nullable<uint> m_secondary = null;
            public bool HasSecondary { get { return m_secondary != null; } }
            public void ClearSecondary()
            {
                lock (BeaconAntennaSyncLock)
                {
                    m_secondary = null;
                    updated = true;
                }
            }
            public uint secondary
            {
                get { return m_secondary ?? 0; }
                set
                {
                    if (m_secondary != value)
                    {
                        lock (BeaconAntennaSyncLock)
                        {
                            m_secondary = value;
                            updated = true;
                        }
                    }
                }
            }


            /// <summary>
            /// Bare body; the size is computed before the coded stream is created, and flush pushes
            /// the buffered bytes into output.
            /// </summary>
            public override void WriteTo(System.IO.Stream output)
            {
                lock (BeaconAntennaSyncLock)
                {
                    int length = SerializedSize();
                    CodedOutputStream stream = CodedOutputStream.newInstance(output, length);
                    Write(stream);
                    stream.flush();
                }
            }
            
            /// <summary>
            /// Frames the body as varint size, varint address, then the fields. Example: primary 1
            /// and secondary 2 give a 4-byte body; with address 5, size is 5 and totalBytes is 6.
            /// </summary>
            public override void WriteDelimitedTo(System.IO.Stream output, int address)
            {
                lock (BeaconAntennaSyncLock)
                {
                    int bodylength = SerializedSize();
                    int size = bodylength + CodedOutputStream.computeUInt32SizeNoTag(address);
                    int totalBytes = size + CodedOutputStream.computeInt32SizeNoTag(size);
                    CodedOutputStream stream = CodedOutputStream.newInstance(output, totalBytes);
                    stream.writeInt32NoTag(size);
                    stream.writeUInt32NoTag(address);
                    Write(stream);
                    stream.flush();
                }
            }

            /// <summary>
            /// The rewind lets Read copy from the start of what WriteTo wrote, and the reentrant
            /// lock lets the nested calls proceed.
            /// </summary>
            public override byte[] GetBytes()
            {
                lock (BeaconAntennaSyncLock)
                {
                    byte[] result;
                    using (var stream = new System.IO.MemoryStream())
                    {
                        WriteTo(stream);
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        result = new byte[stream.Length];
                        stream.Read(result, 0, (int)stream.Length);
                    }
                    return result;
                }
            }

            /// <summary>
            /// Same as GetBytes but captures the framed output of WriteDelimitedTo.
            /// </summary>
            public override byte[] GetBytesDelimited(int address)
            {
                lock (BeaconAntennaSyncLock)
                {
                    byte[] result;
                    using (var stream = new System.IO.MemoryStream())
                    {
                        WriteDelimitedTo(stream, address);
                        stream.Seek(0, System.IO.SeekOrigin.Begin);
                        result = new byte[stream.Length];
                        stream.Read(result, 0, (int)stream.Length);
                    }
                    return result;
                }
            }

            /// <summary>
            /// Writes primary before secondary, each only when present, then the unknown fields.
            /// The fields written must stay in step with what SerializedSize counts.
            /// </summary>
            protected override void Write(CodedOutputStream output)
            {
                lock (BeaconAntennaSyncLock)
                {
                    if (HasPrimary)
                    {
                        output.writeUInt32(1, (int)primary);
                    }
                    if (HasSecondary)
                    {
                        output.writeUInt32(2, (int)secondary);
                    }
                    WriteUnknownFields(output);
                }
            }

            /// <summary>
            /// Recounts only when the cache is -1 or updated is set. Example: primary 300 and
            /// secondary unset give 1 tag byte plus 2 value bytes, so 3, with unknown-field bytes
            /// added on every call.
            /// </summary>
            protected override int SerializedSize()
            {
                int sizeOfUnknownFields = UnknownFieldsSerializedSize;
                int size = memoizedSerializedSize;
                if (size != -1 && !updated)
                {
                    return size + sizeOfUnknownFields;
                }
                lock (BeaconAntennaSyncLock)
                {
                    size = 0;
                    if (HasPrimary)
                    {
                        size += CodedOutputStream.computeUInt32Size(1, (int)primary);
                    }
                    if (HasSecondary)
                    {
                        size += CodedOutputStream.computeUInt32Size(2, (int)secondary);
                    }
                    memoizedSerializedSize = size;
                    updated = false;
                }
                return size + sizeOfUnknownFields;
            }

            /// <summary>
            /// Each overload wraps its input in a CodedInputStream and hands it to the
            /// ParseBeaconAntenna overload that takes one, so array, slice and stream inputs parse
            /// alike.
            /// </summary>
            public static SystemConfiguration.BeaconAntenna ParseBeaconAntenna(byte[] bytes)
            {
                return ParseBeaconAntenna(CodedInputStream.newInstance(bytes));
            }

            public static SystemConfiguration.BeaconAntenna ParseBeaconAntenna(byte[] bytes, int offset, int length)
            {
                return ParseBeaconAntenna(CodedInputStream.newInstance(bytes, offset, length));
            }
            
            public static SystemConfiguration.BeaconAntenna ParseBeaconAntenna(System.IO.Stream stream)
            {
                var input = CodedInputStream.newInstance(stream);
                return ParseBeaconAntenna(input);
            }
        }
   }
}
