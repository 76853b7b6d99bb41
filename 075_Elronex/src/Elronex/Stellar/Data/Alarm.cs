/*
 * Holds one alarm setting: its type, an enable flag, a latch flag and a 14-bit scale. The setting
 * is decoded from, or encoded to, three bytes: the type byte, then a 16-bit word sent high byte
 * first. In that word bit 15 is latch, bit 14 is enable and bits 0–13 are the scale. A type byte
 * that is not an AlarmType value sets HasError and is stored as AlarmType.None.
 */
namespace Elronex.Stellar.Data
{
    using System;
    using Elronex.Stellar.Primitives;
    using Elronex.Utilities;
    using System.Text;
    public class Alarm
    {
        /// <summary>
        /// When decoded from bytes, the scale is masked to 0–16383.
        /// </summary>
        private readonly int scale;

        public Alarm(byte b1, byte b2, byte b3)
        {
            AlarmType = DecodeAlarmCategory(b1);            
            // b2 is the high byte. Example: b2=0xC0 and b3=0x64 give 0xC064, so latch and enable
            // are true and the scale is 100.
            var total = BitConverter.ToUInt16(new[] { b3, b2 }, 0);            
            Latch = total.TestBit(15);
            Enable = total.TestBit(14);
            scale = total & 0x3FFF;

            if (scale < 0)
            {
                Enable = false;
                Latch = false;
                AlarmType = AlarmType.None;
                HasError = true;
            }
        }

        AlarmType DecodeAlarmCategory(byte alarm)
        {
            bool success = Enum.IsDefined(typeof (AlarmType), alarm);
            if (success)
            {
                return (AlarmType) alarm;
            }
            else
            {
                HasError = true;
                return AlarmType.None;
            }
        }

        public Alarm(
            AlarmType alarmKind, bool enabled, bool latched, int scaleFactor)
        {
            AlarmType = alarmKind;
            Enable = enabled;
            Latch = latched;
            scale = scaleFactor;
        }

        public byte[] ToByte()
        {
            // Bits 14 and 15 of the scale are overwritten by Enable and Latch, so only the low 14
            // bits of a scale from the second constructor survive.
            var s = (ushort)scale;
            s = s.ChangeBit(14, Enable);
            s = s.ChangeBit(15, Latch);
            var byteStuff = BitConverter.GetBytes(s);
            // Despite its name, alarmType holds the high byte of the word: the flags and the upper
            // scale bits. The output order (type, high, low) mirrors the b1, b2, b3 order of the
            // byte constructor.
            var alarmType = byteStuff[1];
            var value = byteStuff[0];
            byte[] raw = new[] { (byte)AlarmType, alarmType, value };
            return raw;
        }

        /// <summary>
        /// Produces text such as "Type=High;Enable=True;Latch=False;Scale=100", with the booleans
        /// formatted using the current culture.
        /// </summary>
        public override string ToString()
        {
            var result = new StringBuilder();
            result.Append("Type=");
            result.Append(Enum.GetName(typeof(AlarmType), AlarmType));
            result.Append(";");
            result.Append("Enable=");
            result.Append(Enable.ToString(System.Globalization.CultureInfo.CurrentCulture));
            result.Append(";");
            result.Append("Latch=");
            result.Append(Latch.ToString(System.Globalization.CultureInfo.CurrentCulture));
            result.Append(";");
            result.Append("Scale=");
            result.Append(scale.ToString(System.Globalization.CultureInfo.CurrentCulture));
            return result.ToString();
        }

        public AlarmType AlarmType { get; private set; }
        public bool Enable { get; private set; }
        public bool Latch { get; private set; }
        public int Scale { get { return scale; } }

        public bool HasError { get; private set; }
    }
}
