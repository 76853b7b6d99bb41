/*
 * Holds metadata for a thermal image palette as a tag-encoded message: a name, a nested version
 * message, and optional author, description, creation time and short label strings. Every setter
 * and every serialization method takes one static lock shared by all instances. A setter that
 * changes a value raises the updated flag, so the next SerializedSize call recomputes the cached
 * body size. WriteTo and WriteDelimitedTo size the output first and then call Write, and GetBytes
 * and GetBytesDelimited copy those streams into arrays. The public Parse overloads all funnel into
 * one tag loop that fills a new instance through the same setters.
 */
using System.Runtime.CompilerServices;
using VarintEncodingBase;
using System;
using System.IO;
using ELRONEX;

namespace TIC.Messaging
{
    public class ThermalImagePaletteInfo : Message
    {
        /// <summary>
        /// True only when the stored name is neither null nor empty, yet Write still emits the name
        /// field when this is false.
        /// </summary>
        public bool HasName
        {
            get { return !string.IsNullOrEmpty(m_name); }
        }

        /// <summary>
        /// The getter maps a null backing field to string.Empty, so callers never see null. The
        /// setter marks the message updated only when the new text differs by string equality, so
        /// reassigning the same text keeps the cached size.
        /// </summary>
        public string name
        {
            set
            {
                lock (ThermalImagePaletteInfoSyncLock)
                {
                    if (m_name != value)
                    {
                        m_name = value;
                        updated = true;
                    }
                }
            }
            get { return string.IsNullOrEmpty(this.m_name) ? string.Empty : this.m_name; }
        }

        public bool HasVersion
        {
            get { return m_version != null; }
        }

        /// <summary>
        /// Unlike the string properties, this getter can return null, and Write and SerializedSize
        /// include the field without checking HasVersion.
        /// </summary>
        public ELRONEX.Messaging.Version version
        {
            set
            {
                lock (ThermalImagePaletteInfoSyncLock)
                {
                    if (m_version != value)
                    {
                        m_version = value;
                        updated = true;
                    }
                }
            }
            get { return this.m_version; }
        }

        public bool HasAuthor
        {
            get { return !string.IsNullOrEmpty(m_author); }
        }

        public string author
        {
            set
            {
                lock (ThermalImagePaletteInfoSyncLock)
                {
                    if (m_author != value)
                    {
                        m_author = value;
                        updated = true;
                    }
                }
            }
            get { return string.IsNullOrEmpty(this.m_author) ? string.Empty : this.m_author; }
        }

        public bool HasDescription
        {
            get { return !string.IsNullOrEmpty(m_description); }
        }

        public string description
        {
            set
            {
                lock (ThermalImagePaletteInfoSyncLock)
                {
                    if (m_description != value)
                    {
                        m_description = value;
                        updated = true;
                    }
                }
            }
            get { return string.IsNullOrEmpty(this.m_description) ? string.Empty : this.m_description; }
        }

        public bool HasCreatedTime
        {
            get { return !string.IsNullOrEmpty(m_createdTime); }
        }

        public string createdTime
        {
            set
            {
                lock (ThermalImagePaletteInfoSyncLock)
                {
                    if (m_createdTime != value)
                    {
                        m_createdTime = value;
                        updated = true;
                    }
                }
            }
            get { return string.IsNullOrEmpty(this.m_createdTime) ? string.Empty : this.m_createdTime; }
        }

        /// <summary>
        /// A view over the createdTime string. Setting stores value.ToString(), which uses the
        /// current culture's format. Getting parses with DateTime.TryParse and returns DateTime.Now
        /// when the string is empty or unparsable, so an unset creation time reads as the moment of
        /// the call.
        /// </summary>
        public DateTime CreatedDateTime
        {
            set { createdTime = value.ToString(); }
            get
            {
                DateTime created;
                return DateTime.TryParse(createdTime, out created) ? created : DateTime.Now;
            }
        }
           
        public bool HasShortLabel
        {
            get { return !string.IsNullOrEmpty(m_shortLabel); }
        }

        public string shortLabel
        {
            set
            {
                lock (ThermalImagePaletteInfoSyncLock)
                {
                    if (m_shortLabel != value)
                    {
                        m_shortLabel = value;
                        updated = true;
                    }
                }
            }
            get { return string.IsNullOrEmpty(this.m_shortLabel) ? string.Empty : this.m_shortLabel; }
        }

         
        /// <summary>
        /// Computes the size first so CodedOutputStream.newInstance gets the body length, then
        /// writes and flushes. SerializedSize and Write take the same lock again, which works
        /// because C# monitor locks are reentrant on one thread.
        /// </summary>
        public override void WriteTo(Stream output)
        {
            lock (ThermalImagePaletteInfoSyncLock)
            {
                int serializedSize = SerializedSize();
                CodedOutputStream output2 = CodedOutputStream.newInstance(output, serializedSize);
                Write(output2);
                output2.flush();
            }
        }

        /// <summary>
        /// Frames the message as a varint length, a varint address, then the body. The length
        /// counts the address and body but not itself: a 20-byte body with address 5 gives size 20
        /// + 1 = 21, a 1-byte prefix, and 22 bytes in total.
        /// </summary>
        public override void WriteDelimitedTo(Stream output, int address)
        {
            lock (ThermalImagePaletteInfoSyncLock)
            {
                int size = SerializedSize() + CodedOutputStream.computeUInt32SizeNoTag(address);
                int serializedSize = size;
                serializedSize += CodedOutputStream.computeInt32SizeNoTag(size);
                CodedOutputStream output2 = CodedOutputStream.newInstance(output, serializedSize);
                output2.writeInt32NoTag(size);
                output2.writeUInt32NoTag(address);
                Write(output2);
                output2.flush();
            }
        }

        /// <summary>
        /// Runs WriteTo into a MemoryStream, rewinds it, and copies the whole stream into an array
        /// sized to its length.
        /// </summary>
        public override byte[] GetBytes()
        {
            lock (ThermalImagePaletteInfoSyncLock)
            {
                byte[] bytes;
                using (MemoryStream output = new MemoryStream())
                {
                    WriteTo(output);
                    output.Seek(0L, SeekOrigin.Begin);
                    bytes = new byte[output.Length];
                    output.Read(bytes, 0, (int)output.Length);
                }
                return bytes;
            }
        }

        /// <summary>
        /// Same copy as GetBytes, but of the delimited frame, so the array begins with the length
        /// and address prefixes.
        /// </summary>
        public override byte[] GetBytesDelimited(int address)
        {
            lock (ThermalImagePaletteInfoSyncLock)
            {
                byte[] bytes;
                using (MemoryStream output = new MemoryStream())
                {
                    WriteDelimitedTo(output, address);
                    output.Seek(0L, SeekOrigin.Begin);
                    bytes = new byte[output.Length];
                    output.Read(bytes, 0, (int)output.Length);
                }
                return bytes;
            }
        }

        /// <summary>
        /// Fields go out in order of field number. Name and version are always written, while the
        /// four later strings are skipped when null or empty. These conditions must match
        /// SerializedSize exactly, because WriteTo sizes its output from that method.
        /// </summary>
        protected override void Write(CodedOutputStream output)
        {
            lock (ThermalImagePaletteInfoSyncLock)
            {
                output.writeString(ThermalImagePaletteInfo.NAME_FIELD_NUMBER, name);
                output.writeMessage(ThermalImagePaletteInfo.VERSION_FIELD_NUMBER, version);
                if (HasAuthor)
                {
                    output.writeString(ThermalImagePaletteInfo.AUTHOR_FIELD_NUMBER, author);
                }
                if (HasDescription)
                {
                    output.writeString(ThermalImagePaletteInfo.DESCRIPTION_FIELD_NUMBER, description);
                }
                if (HasCreatedTime)
                {
                    output.writeString(ThermalImagePaletteInfo.CREATEDTIME_FIELD_NUMBER, createdTime);
                }
                if (HasShortLabel)
                {
                    output.writeString(ThermalImagePaletteInfo.SHORTLABEL_FIELD_NUMBER, shortLabel);
                }
                WriteUnknownFields(output);
            }
        }

        /// <summary>
        /// Returns the cached body size when one exists and no setter has changed a field since.
        /// Otherwise it recomputes the size under the lock with the same conditions Write uses and
        /// then clears updated. The unknown-fields size is read on each call and added on both
        /// paths, so it never becomes part of the cached value.
        /// </summary>
        protected override int SerializedSize()
        {
            int unknownFieldsSerializedSize = base.UnknownFieldsSerializedSize;
            int memoizedSerializedSize = this.memoizedSerializedSize;
            if (memoizedSerializedSize != -1 && !updated)
            {
                return memoizedSerializedSize + unknownFieldsSerializedSize;
            }
            lock (ThermalImagePaletteInfoSyncLock)
            {
                memoizedSerializedSize = 0;
                memoizedSerializedSize += CodedOutputStream.computeStringSize(ThermalImagePaletteInfo.NAME_FIELD_NUMBER, name);
                memoizedSerializedSize += CodedOutputStream.computeMessageSize(ThermalImagePaletteInfo.VERSION_FIELD_NUMBER, version);
                if (HasAuthor)
                {
                    memoizedSerializedSize += CodedOutputStream.computeStringSize(ThermalImagePaletteInfo.AUTHOR_FIELD_NUMBER, author);
                }
                if (HasDescription)
                {
                    memoizedSerializedSize += CodedOutputStream.computeStringSize(ThermalImagePaletteInfo.DESCRIPTION_FIELD_NUMBER, description);
                }
                if (HasCreatedTime)
                {
                    memoizedSerializedSize += CodedOutputStream.computeStringSize(ThermalImagePaletteInfo.CREATEDTIME_FIELD_NUMBER, createdTime);
                }
                if (HasShortLabel)
                {
                    memoizedSerializedSize += CodedOutputStream.computeStringSize(ThermalImagePaletteInfo.SHORTLABEL_FIELD_NUMBER, shortLabel);
                }
                this.memoizedSerializedSize = memoizedSerializedSize;
                updated = false;
            }
            return memoizedSerializedSize + unknownFieldsSerializedSize;
        }


        /// <summary>
        /// The offset/length and Stream overloads below differ from this one only in how the
        /// CodedInputStream is created.
        /// </summary>
        public static ThermalImagePaletteInfo ParseThermalImagePaletteInfo(byte[] bytes)
        {
            CodedInputStream input = CodedInputStream.newInstance(bytes);
            return ParseThermalImagePaletteInfo(input);
        }

        public static ThermalImagePaletteInfo ParseThermalImagePaletteInfo(byte[] bytes, int offset, int length)
        {
            CodedInputStream input = CodedInputStream.newInstance(bytes, offset, length);
            return ParseThermalImagePaletteInfo(input);
        }

        public static ThermalImagePaletteInfo ParseThermalImagePaletteInfo(Stream stream)
        {
            CodedInputStream input = CodedInputStream.newInstance(stream);
            return ParseThermalImagePaletteInfo(input);
        }

        /// <summary>
        /// Reads tags until readTag returns 0 at the end of input. Each tag is the field number
        /// shifted left three bits plus wire type 2 for length-delimited data, so field 1 is 10,
        /// field 2 is 18 and field 6 is 50. A repeated field overwrites the earlier value. Any
        /// other tag, including a known field with a different wire type, goes to
        /// ParseUnknownField.
        /// </summary>
        private static ThermalImagePaletteInfo ParseThermalImagePaletteInfo(CodedInputStream input)
        {
            ThermalImagePaletteInfo info = new ThermalImagePaletteInfo();
            for (int i = input.readTag(); i != 0; i = input.readTag())
            {
                switch (i)
                {
                    case 10:
                        info.name = input.readString();
                        continue;

                    case 18:
                        info.version = input.readMessage<ELRONEX.Messaging.Version>(new ELRONEX.Messaging.Version.VersionBuilder());
                        continue;

                    case 26:
                        info.author = input.readString();
                        continue;

                    case 34:
                        info.description = input.readString();
                        continue;

                    case 42:
                        info.createdTime = input.readString();
                        continue;

                    case 50:
                        info.shortLabel = input.readString();
                        continue;
                }
                info.ParseUnknownField(i, input);
            }
            return info;
        }

        /// <summary>
        /// Lets readMessage&lt;T&gt; parse this type when it is embedded in another message, by
        /// delegating to the private tag loop.
        /// </summary>
        public sealed class ThermalImagePaletteInfoBuilder : MessageBuilder<ThermalImagePaletteInfo>
        {
            protected override ThermalImagePaletteInfo Parse(CodedInputStream input)
            {
                return ParseThermalImagePaletteInfo(input);
            }
        }
        /// <summary>
        /// Because the lock is static, one lock serializes setters and serialization across every
        /// instance of this class, not per object.
        /// </summary>
        private static readonly object ThermalImagePaletteInfoSyncLock = new object();
        /// <summary>
        /// The parse switch's tags 10 through 50 are derived from these numbers.
        /// </summary>
        public const int NAME_FIELD_NUMBER = 1;

        public const int VERSION_FIELD_NUMBER = 2;

        public const int AUTHOR_FIELD_NUMBER = 3;

        public const int DESCRIPTION_FIELD_NUMBER = 4;

        public const int CREATEDTIME_FIELD_NUMBER = 5;

        public const int SHORTLABEL_FIELD_NUMBER = 6;

        /// <summary>
        /// The value -1 marks a size never computed. updated is set by any setter that changes a
        /// field and cleared when SerializedSize recomputes.
        /// </summary>
        private int memoizedSerializedSize = -1;
        private bool updated;
        string m_name = null;
        ELRONEX.Messaging.Version m_version = null;
        string m_author = null;
        string m_description = null;
        string m_createdTime = null;
        string m_shortLabel = null;
    }
}
