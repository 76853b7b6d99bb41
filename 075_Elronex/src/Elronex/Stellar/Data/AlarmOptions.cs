/*
 * Maps eleven alarm option flags to and from a 16-bit word sent high byte first, where bits 0 to
 * 10 each hold one flag as Active or Deactive. Deserialize reads the word at any offset, the
 * public constructor picks it out of a two-byte, nine-byte or twelve-byte response, and ToByte
 * packs the flags back into two bytes in the same high-byte-first order, so its output can be fed
 * straight to the two-byte constructor. ToString renders every flag for traces.
 */
using System;
using System.Globalization;
using System.Text;
using Elronex.Stellar.Primitives;
using Elronex.Trace;
using Elronex.Serialization;
using Elronex.Utilities;

namespace Elronex.Stellar.Data
{
    public class AlarmOptions : IStellarSerializable
    {
        /// <summary>
        /// Each field mirrors one bit of the option word; the bit index is fixed by the order used
        /// in Deserialize, the byte-array constructor and ToByte, which must stay in step.
        /// </summary>
        private OptionState _peakPage;
        private OptionState _stelPage;
        private OptionState _twaPage;
        private OptionState _showAlarmAtStart;
        private OptionState _alarmDisable;
        private OptionState _alarmPromptAtStart;
        private OptionState _vibrate;
        private OptionState _horn;
        private OptionState _led;
        private OptionState _stealth;
        private OptionState _manDown;

        /// <summary>
        /// No length check is made: two bytes must exist from startIndex, and bits 11 to 15 of the
        /// word are ignored.
        /// </summary>
        public static AlarmOptions Deserialize(byte[] data, int startIndex)
        {
            ushort tempOptions = BinaryConverter.ToUInt16(data, startIndex, ByteOrder.BigEndian);


            return new AlarmOptions()
                       {
                           PeakPage = BitTools.TestBit(tempOptions, 0) ? OptionState.Active : OptionState.Deactive,
                           StelPage = BitTools.TestBit(tempOptions, 1) ? OptionState.Active : OptionState.Deactive,
                           TwaPage = BitTools.TestBit(tempOptions, 2) ? OptionState.Active : OptionState.Deactive,
                           ShowAlarmAtStart =
                               BitTools.TestBit(tempOptions, 3) ? OptionState.Active : OptionState.Deactive,
                           AlarmDisable = BitTools.TestBit(tempOptions, 4) ? OptionState.Active : OptionState.Deactive,
                           AlarmPromptAtStart =
                               BitTools.TestBit(tempOptions, 5) ? OptionState.Active : OptionState.Deactive,
                           Vibrate = BitTools.TestBit(tempOptions, 6) ? OptionState.Active : OptionState.Deactive,
                           Horn = BitTools.TestBit(tempOptions, 7) ? OptionState.Active : OptionState.Deactive,
                           Led = BitTools.TestBit(tempOptions, 8) ? OptionState.Active : OptionState.Deactive,
                           Stealth =
                               BitTools.TestBit(tempOptions, 9) ? OptionState.Active : OptionState.Deactive,
                           ManDown =
                               BitTools.TestBit(tempOptions, 10) ? OptionState.Active : OptionState.Deactive,
                       };
        }

        /// <summary>
        /// Used only by Deserialize, whose object initializer then sets every flag.
        /// </summary>
        private AlarmOptions()
        {
        }

        /// <summary>
        /// CTOR which takes a byte array and parses it to 11 option states.
        /// </summary>
        /// <param name="raw"></param>
        public AlarmOptions(byte[] raw)
        {
            // Assigned in both branches below before any bit is tested; the else branch throws
            // instead.
            ushort tempOptions;

            // Lengths 2, 9 and 12 are the only accepted shapes; any other length, an empty array
            // included, is logged and rejected.
            if (raw.Length == 9 || raw.Length == 12 || raw.Length == 2)
            {
                if (raw.Length == 2)
                {
                    // 15K Model
                    byte[] tmpData = new byte[2];
                    // Reversing the two bytes before BitConverter makes raw[0] the high byte on a
                    // little-endian host: raw {0x04, 0x80} becomes tmpData {0x80, 0x04}, read as
                    // 0x0480.
                    tmpData[0] = raw[1];
                    tmpData[1] = raw[0];
                    tempOptions = BitConverter.ToUInt16(tmpData, 0);
                }
                else
                {
                    // AQ2000 Models
                    byte[] tmpData = new byte[2];
                    // In the longer responses the option word sits at offsets 5 and 6, high byte
                    // first, so nine-byte and twelve-byte arrays share one layout for it; the
                    // remaining bytes are not read here.
                    tmpData[0] = raw[6];
                    tmpData[1] = raw[5];
                    tempOptions = BitConverter.ToUInt16(tmpData, 0);
                }
                // The bit-to-flag order here must match Deserialize and ToByte; shifting one index
                // would silently swap two options on a round trip.
                PeakPage = BitTools.TestBit(tempOptions, 0) ? OptionState.Active : OptionState.Deactive;
                StelPage = BitTools.TestBit(tempOptions, 1) ? OptionState.Active : OptionState.Deactive;
                TwaPage = BitTools.TestBit(tempOptions, 2) ? OptionState.Active : OptionState.Deactive;
                ShowAlarmAtStart = BitTools.TestBit(tempOptions, 3) ? OptionState.Active : OptionState.Deactive;
                AlarmDisable = BitTools.TestBit(tempOptions, 4) ? OptionState.Active : OptionState.Deactive;
                AlarmPromptAtStart = BitTools.TestBit(tempOptions, 5) ? OptionState.Active : OptionState.Deactive;
                Vibrate = BitTools.TestBit(tempOptions, 6) ? OptionState.Active : OptionState.Deactive;
                Horn = BitTools.TestBit(tempOptions, 7) ? OptionState.Active : OptionState.Deactive;
                Led = BitTools.TestBit(tempOptions, 8) ? OptionState.Active : OptionState.Deactive;
                Stealth = BitTools.TestBit(tempOptions, 9) ? OptionState.Active : OptionState.Deactive;
                ManDown = BitTools.TestBit(tempOptions, 10) ? OptionState.Active : OptionState.Deactive;
            }
            else
            {
                // The log entry names the runtime type, which for a derived class is the subclass
                // rather than AlarmOptions.
                Logger.WriteLine(
                    string.Format(CultureInfo.CurrentCulture, "Error in data lengths in {0}", GetType()));
                StringBuilder temp = new StringBuilder("Response length is not long enough to fill data.");
                throw new ArgumentException(temp.ToString());
            }
        }

        /// <summary>
        /// Method to convert the 11 AlarmOption states into two bytes.
        /// </summary>
        /// <returns>Byte array of two bytes that represent the alarm options</returns>
        public byte[] ToByte()
        {
            // Bits 0 to 7 go into setting1 and bits 8 to 10 into setting2; any state other than
            // Active clears its bit, and bits 3 to 7 of setting2 stay zero.
            byte setting1 = 0;
            byte setting2 = 0;

            setting1 = BitTools.ChangeBit(setting1, 0, PeakPage == OptionState.Active);
            setting1 = BitTools.ChangeBit(setting1, 1, StelPage == OptionState.Active);
            setting1 = BitTools.ChangeBit(setting1, 2, TwaPage == OptionState.Active);
            setting1 = BitTools.ChangeBit(setting1, 3, ShowAlarmAtStart == OptionState.Active);
            setting1 = BitTools.ChangeBit(setting1, 4, AlarmDisable == OptionState.Active);
            setting1 = BitTools.ChangeBit(setting1, 5, AlarmPromptAtStart == OptionState.Active);
            setting1 = BitTools.ChangeBit(setting1, 6, Vibrate == OptionState.Active);
            setting1 = BitTools.ChangeBit(setting1, 7, Horn == OptionState.Active);
            setting2 = BitTools.ChangeBit(setting2, 0, Led == OptionState.Active);
            setting2 = BitTools.ChangeBit(setting2, 1, Stealth == OptionState.Active);
            setting2 = BitTools.ChangeBit(setting2, 2, ManDown == OptionState.Active);
            // setting2 comes first so the result is high byte first, the order Deserialize and the
            // two-byte constructor read; with only Horn and ManDown active, setting1 holds just
            // bit 7 and setting2 just bit 2, and reading the pair back gives bits 7 and 10 of the
            // word.
            return new byte[] { setting2, setting1 };
        }

        /// <summary>
        /// Emits one Name=value; pair per flag in bit order; some labels differ from the property
        /// names (TWAPage, AlarmPrompt, Vibe, LED), so searching trace output by property name
        /// misses them.
        /// </summary>
        public override string ToString()
        {
            StringBuilder ret = new StringBuilder();
            // Enum.GetName yields null for a value the enum does not define, which string.Format
            // renders as empty, so such a state prints as a bare label.
            ret.Append(string.Format(CultureInfo.CurrentCulture, "PeakPage={0};",
                                     Enum.GetName(typeof(OptionState), PeakPage)));
            ret.Append(string.Format(CultureInfo.CurrentCulture, "StelPage={0};",
                                     Enum.GetName(typeof(OptionState), StelPage)));
            ret.Append(string.Format(CultureInfo.CurrentCulture, "TWAPage={0};",
                                     Enum.GetName(typeof(OptionState), TwaPage)));
            ret.Append(string.Format(CultureInfo.CurrentCulture, "ShowAlarmAtStart={0};",
                                     Enum.GetName(typeof(OptionState), ShowAlarmAtStart)));
            ret.Append(string.Format(CultureInfo.CurrentCulture, "AlarmDisable={0};",
                                     Enum.GetName(typeof(OptionState), AlarmDisable)));
            ret.Append(string.Format(CultureInfo.CurrentCulture, "AlarmPrompt={0};",
                                     Enum.GetName(typeof(OptionState), AlarmPromptAtStart)));
            ret.Append(string.Format(CultureInfo.CurrentCulture, "Vibe={0};",
                                     Enum.GetName(typeof(OptionState), Vibrate)));
            ret.Append(string.Format(CultureInfo.CurrentCulture, "Horn={0};",
                                     Enum.GetName(typeof(OptionState), Horn)));
            ret.Append(string.Format(CultureInfo.CurrentCulture, "LED={0};",
                                     Enum.GetName(typeof(OptionState), Led)));
            ret.Append(string.Format(CultureInfo.CurrentCulture, "Stealth={0};",
                                     Enum.GetName(typeof(OptionState), Stealth)));
            ret.Append(string.Format(CultureInfo.CurrentCulture, "ManDown={0};",
                                     Enum.GetName(typeof(OptionState), ManDown)));
            return ret.ToString();
        }

        /// <summary>
        /// These accessors do no validation, so any OptionState value may be stored; ToByte sets a
        /// bit only for Active.
        /// </summary>
        public OptionState PeakPage
        {
            get { return _peakPage; }
            set { _peakPage = value; }
        }

        public OptionState StelPage
        {
            get { return _stelPage; }
            set { _stelPage = value; }
        }

        public OptionState TwaPage
        {
            get { return _twaPage; }
            set { _twaPage = value; }
        }

        public OptionState ShowAlarmAtStart
        {
            get { return _showAlarmAtStart; }
            set { _showAlarmAtStart = value; }
        }

        public OptionState AlarmDisable
        {
            get { return _alarmDisable; }
            set { _alarmDisable = value; }
        }

        public OptionState AlarmPromptAtStart
        {
            get { return _alarmPromptAtStart; }
            set { _alarmPromptAtStart = value; }
        }

        public OptionState Vibrate
        {
            get { return _vibrate; }
            set { _vibrate = value; }
        }

        public OptionState Horn
        {
            get { return _horn; }
            set { _horn = value; }
        }

        public OptionState Led
        {
            get { return _led; }
            set { _led = value; }
        }

        public OptionState Stealth
        {
            get { return _stealth; }
            set { _stealth = value; }
        }

        public OptionState ManDown
        {
            get { return _manDown; }
            set { _manDown = value; }
        }
    }
}
