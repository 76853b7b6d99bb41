/*
 * Writes integers and strings as a one-byte TValueType tag followed by the value, the layout
 * TReader reads back. Each integer overload narrows to the smallest width whose range holds the
 * value, so Write(100L) passes through the int and short overloads and emits the vaInt8 tag and a
 * single byte.
 */
using System.IO;
using System.Text;

namespace Elronex.Library.Delphi
{
    public class TWriter : BinaryWriter
    {
        public TWriter(Stream stream)
            : base(stream)
        {
        }

        public void WriteInteger(int value)
        {
            if (value >= -128 && value <= 127)
            {
                Write((sbyte)value);
                return;
            }
            if (value >= -32768 && value <= 32767)
            {
                Write((short)value);
                return;
            }

            Write(value);
        }

        public override void Write(sbyte value)
        {
            // The private tag writer and the base method are used here, so this call does not
            // recurse into the overrides.
            Write(TValueType.vaInt8);
            base.Write(value);
        }

        public override void Write(short value)
        {
            if (value >= -128 && value <= 127)
            {
                Write((sbyte)value);
                return;
            }

            Write(TValueType.vaInt16);
            base.Write(value);
        }

        public override void Write(int value)
        {
            if (value >= -32768 && value <= 32767)
            {
                Write((short)value);
                return;
            }

            Write(TValueType.vaInt32);
            base.Write(value);
        }

        public override void Write(long value)
        {
            if (value >= int.MinValue && value <= int.MaxValue)
            {
                Write((int)value);
                return;
            }

            Write(TValueType.vaInt64);
            base.Write(value);
        }

        public override void Write(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            // Up to 255 UTF-8 bytes get a one-byte length, longer text a four-byte length; the
            // limit counts bytes, so multibyte characters can push a 200-character text into the
            // long form.
            if (bytes.Length <= 255)
            {
                Write(TValueType.vaString);
                base.Write((byte)bytes.Length);
            }
            else
            {
                Write(TValueType.vaLString);
                base.Write(bytes.Length);
            }
            base.Write(bytes);
        }

        private void Write(TValueType value)
        {
            base.Write((byte)value);
        }
    }
}
