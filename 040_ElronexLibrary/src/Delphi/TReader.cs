/*
 * Reads values from a stream in which each value follows a one-byte TValueType tag, the layout
 * TWriter produces. The integer readers peek at the tag through NextValue and fall back to
 * narrower widths, so ReadInt64 accepts a value stored under any integer tag and widens it.
 * ReadString takes the width of the length prefix and the text encoding from the tag. The stream
 * must support seeking, because peeking steps back one byte.
 */
using System.IO;
using System.Text;

namespace Elronex.Library.Delphi
{
    public class TReader : BinaryReader
    {
        public TReader(Stream input)
            : base(input)
        {
        }

        public TValueType NextValue()
        {
            TValueType result = ReadValue();
            // Steps back over the tag so the next read sees it again; this throws on a stream that
            // cannot seek.
            BaseStream.Seek(-1, SeekOrigin.Current);
            return result;
        }
        
        public override sbyte ReadSByte()
        {
            // Consumes the tag without checking its kind, then reads one signed byte.
            ReadValue();
            return base.ReadSByte();
        }

        public override short ReadInt16()
        {
            if (NextValue() == TValueType.vaInt16)
            {
                ReadValue();
                return base.ReadInt16();
            }
            // Any other tag falls through to ReadSByte, which consumes it; a vaInt8 tag followed
            // by 0xFF therefore gives -1.
            return ReadSByte();
        }

        public override int ReadInt32()
        {
            if (NextValue() == TValueType.vaInt32)
            {
                ReadValue();
                return base.ReadInt32();
            }
            return ReadInt16();
        }

        public override long ReadInt64()
        {
            if (NextValue() == TValueType.vaInt64)
            {
                ReadValue();
                return base.ReadInt64();
            }
            return ReadInt32();
        }

        public override string ReadString()
        {
            TValueType valueType = ReadValue();
            int length = 0;
            Encoding encoding = Encoding.Default;
            switch (valueType)
            {
                case TValueType.vaWString:
                    // The prefix counts UTF-16 characters, so it is doubled to get the byte count.
                    length = base.ReadInt32() * 2;
                    encoding = Encoding.Unicode;
                    break;
                case TValueType.vaUTF8String:
                    length = base.ReadInt32();
                    encoding = Encoding.UTF8;
                    break;
                case TValueType.vaString:
                    length = base.ReadByte();
                    encoding = Encoding.Default;
                    break;
                case TValueType.vaLString:
                    length = base.ReadInt32();
                    encoding = Encoding.Default;
                    break;
                default:
                    throw new System.InvalidCastException(string.Format("String type expected but found: {0}", valueType));
            }

            if (length == 0)
            {
                return string.Empty;
            }
            else
            {
                byte[] bytes = new byte[length];
                Read(bytes, 0, length);
                return encoding.GetString(bytes, 0, length);
            }
        }

        private TValueType ReadValue()
        {
            return (TValueType)ReadByte();
        }
    }
}
