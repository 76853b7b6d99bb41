/*
 * Holds an optional day, month and year as a message and converts them to and from the varint wire
 * format. A setter that really changes a value raises the updated flag, which SerializedSize
 * checks to decide whether its cached size must be recomputed. WriteTo and WriteDelimitedTo size
 * their output from that value before Write emits the fields that are present. ParseDate reads
 * tags in a loop and routes them through the same setters, so a parsed message that read any known
 * field starts with updated set. One static lock, shared by every Date instance, guards field
 * changes and serialization.
 */
namespace ELRONEX
{
    using System.Collections.Generic;
    using System.IO;

    using VarintEncodingBase;



    #region Date

    public class Date : Message
    {
        public Date() { }
        /// <summary>
        /// The lock is static, so every Date instance contends on the same object. Nested locking
        /// from GetBytes into WriteTo, SerializedSize and Write works because C# monitors are
        /// re-entrant for the thread that owns them.
        /// </summary>
        private static readonly object DateSyncLock = new object();

        /// <summary>
        /// Marks memoizedSerializedSize as stale. It is raised by a setter or Clear method that
        /// changes a field, and lowered only by SerializedSize after it recomputes.
        /// </summary>
        private bool updated;

        #region Day

        public const int DAY_FIELD_NUMBER = 1;

        /// <summary>
        /// Null means never set or cleared. The nullable lets HasDay tell an absent day from an
        /// explicit 0, which matters because Write skips absent fields.
        /// </summary>
        private int? m_day;

        public bool HasDay
        {
            get { return m_day.HasValue; }
        }

        public void ClearDay()
        {
            // Clears unconditionally, so updated goes true even when the day was already absent,
            // costing one extra size recomputation.
            lock (DateSyncLock)
            {
                m_day = null;
                updated = true;
            }
        }

        public int day
        {
            // Returns 0 for an absent day; callers that must tell 0 from absent check HasDay.
            get { return m_day.GetValueOrDefault(); }

            set
            {

                // Skipping an equal value keeps updated false, so the cached size survives
                // redundant assignments. Assigning 0 to an absent day still counts as a change and
                // makes HasDay true.
                if (!m_day.HasValue || m_day.Value != value)
                {
                    lock (DateSyncLock)
                    {
                        m_day = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion


        #region Month

        /// <summary>
        /// Month and year repeat the day pattern: nullable storage, a presence check, a Clear
        /// method that always sets updated, and a setter that does so only on a real change.
        /// </summary>
        public const int MONTH_FIELD_NUMBER = 2;

        private int? m_month;

        public bool HasMonth
        {
            get { return m_month.HasValue; }
        }

        public void ClearMonth()
        {
            lock (DateSyncLock)
            {
                m_month = null;
                updated = true;
            }
        }

        public int month
        {
            get { return m_month.GetValueOrDefault(); }

            set
            {

                if (!m_month.HasValue || m_month.Value != value)
                {
                    lock (DateSyncLock)
                    {
                        m_month = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion

        #region Year

        public const int YEAR_FIELD_NUMBER = 3;

        private int? m_year;

        public bool HasYear
        {
            get { return m_year.HasValue; }
        }

        public void ClearYear()
        {
            lock (DateSyncLock)
            {
                m_year = null;
                updated = true;
            }
        }

        public int year
        {
            get { return m_year.GetValueOrDefault(); }

            set
            {

                if (!m_year.HasValue || m_year.Value != value)
                {
                    lock (DateSyncLock)
                    {
                        m_year = value;
                        updated = true;
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Adapts ParseDate to the MessageBuilder&lt;Date&gt; contract, so code that takes a
        /// builder can construct a Date, for example when it is nested inside another message.
        /// </summary>
        public sealed class DateBuilder : MessageBuilder<Date>
        {

            protected override Date Parse(CodedInputStream input)
            {
                return ParseDate(input);

            }
        }

        #region Methods

        public override void WriteTo(Stream output)
        {
            lock (DateSyncLock)
            {
                // The output stream is created for exactly the SerializedSize result, so Write and
                // SerializedSize must include the same fields under the same conditions.
                int _size = this.SerializedSize();
                var _output = CodedOutputStream.newInstance(output, _size);
                this.Write(_output);
                _output.flush();
            }
        }
        /// <summary>
        /// Write delimited data (variable length coded size, originates from newer Google library)
        /// </summary>
        /// <param name="output"></param>
        /// <param name="address"></param>
        public override void WriteDelimitedTo(Stream output, int address)
        {
            // Frame layout is a varint length, then the address as an unsigned varint, then the
            // body; the length counts address plus body but not itself. Example: a 6-byte body
            // with address 300 gives _overheadsize 6 + 2 = 8, which encodes in 1 byte, so the
            // stream is sized for 9 bytes.
            lock (DateSyncLock)
            {
                // get the non-overhead size
                int _overheadsize = this.SerializedSize() +
                    CodedOutputStream.computeUInt32SizeNoTag(address);
                // get the size + overhead
                int _size = _overheadsize;
                // get the size of the overall message
                _size += CodedOutputStream.computeInt32SizeNoTag(_overheadsize);
                var _output = CodedOutputStream.newInstance(output, _size);
                // write the message size
                _output.writeInt32NoTag(_overheadsize);
                // the message address is the next field
                _output.writeUInt32NoTag(address);
                // write the message
                this.Write(_output);
                // write the data
                _output.flush();
            }
        }

        /// <summary>
        /// Returns a byte array serialisation of the message's current values
        /// </summary>
        /// <returns></returns>
        public override byte[] GetBytes()
        {
            lock (DateSyncLock)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    this.WriteTo(ms);
                    // copy the memory stream to a new byte array
                    ms.Seek(0, SeekOrigin.Begin);
                    // After WriteTo, ms.Length is the full serialized size, so the array matches
                    // the output exactly; with no fields set and no unknown fields the result is
                    // empty.
                    byte[] _b = new byte[ms.Length];
                    ms.Read(_b, 0, (int)ms.Length);
                    return _b;
                }
            }
        }

        /// <summary>
        /// Serializes the message with varying length encoding size, returns a delimited by message
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public override byte[] GetBytesDelimited(int address)
        {
            lock (DateSyncLock)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // The copied bytes begin with the length and address written by
                    // WriteDelimitedTo, not with a field tag, so ParseDate can only read them once
                    // that prefix has been skipped.
                    WriteDelimitedTo(ms, address);
                    // copy the memory stream to a new byte array
                    ms.Seek(0, SeekOrigin.Begin);
                    byte[] _b = new byte[ms.Length];
                    ms.Read(_b, 0, (int)ms.Length);
                    return _b;
                }
            }
        }

        /// <summary>
        /// Cached byte count of the known fields only, with -1 meaning not yet computed. The
        /// unknown-fields size is added on every SerializedSize call rather than stored here.
        /// </summary>
        private int memoizedSerializedSize = -1;


        #endregion

        #region Serialization
        protected override void Write(CodedOutputStream output)
        {
            lock (DateSyncLock)
            {
                // Fields go out in field-number order and only when present, so an absent field
                // costs no bytes. Unknown fields follow the known ones.
                if (this.HasDay)
                {
                    output.writeInt32(DAY_FIELD_NUMBER, this.day);
                }
                if (this.HasMonth)
                {
                    output.writeInt32(MONTH_FIELD_NUMBER, this.month);
                }
                if (this.HasYear)
                {
                    output.writeInt32(YEAR_FIELD_NUMBER, this.year);
                }
                this.WriteUnknownFields(output);
            }
        }

        protected override int SerializedSize()
        {
            int _unknownFieldsSize = this.UnknownFieldsSerializedSize;

            int _memoizedsize = memoizedSerializedSize;
            // This fast path reads the cache and the flag without taking the lock; the lock is
            // taken only when recomputing.
            if (_memoizedsize != -1 && !updated)
            {
                return _memoizedsize + _unknownFieldsSize;
            }
            lock (DateSyncLock)
            {
                // Example: day and month values under 128 cost a one-byte tag plus a one-byte
                // varint each, and a year of 200 costs a one-byte tag plus a two-byte varint,
                // giving 2 + 2 + 3 = 7.
                _memoizedsize = 0;

                if (this.HasDay)
                {
                    _memoizedsize += CodedOutputStream.computeInt32Size(DAY_FIELD_NUMBER, this.day);
                }
                if (this.HasMonth)
                {
                    _memoizedsize += CodedOutputStream.computeInt32Size(MONTH_FIELD_NUMBER, this.month);
                }
                if (this.HasYear)
                {
                    _memoizedsize += CodedOutputStream.computeInt32Size(YEAR_FIELD_NUMBER, this.year);
                }
                memoizedSerializedSize = _memoizedsize;
                // The flag is reset under the same lock as the cache write, so the unlocked fast
                // path sees the two change together.
                updated = false;
            }
            return _memoizedsize + _unknownFieldsSize;
        }
        #endregion
        #region DeSerialisation
        /// <summary>
        /// Each public overload wraps its source in a CodedInputStream and defers to the private
        /// ParseDate(CodedInputStream), which also backs DateBuilder.
        /// </summary>
        public static Date ParseDate(byte[] bytes)
        {
            CodedInputStream input = CodedInputStream.newInstance(bytes);
            return ParseDate(input); // here in case we need to do something
        }

        /// <summary>
        /// Offset and length select a slice of the array, so a body that follows a delimited prefix
        /// can be parsed without copying.
        /// </summary>
        public static Date ParseDate(byte[] bytes, int offset, int length)
        {
            CodedInputStream input = CodedInputStream.newInstance(bytes, offset, length);
            return ParseDate(input); // here in case we need to do something
        }



        public static Date ParseDate(Stream stream)
        {
            CodedInputStream input = CodedInputStream.newInstance(stream);
            return ParseDate(input); // here in case we need to do something
        }
        /// <summary>
        /// Starts from an empty Date, so fields missing from the input stay absent and read as 0.
        /// </summary>
        static Date ParseDate(CodedInputStream input)
        {
            Date message = new Date();
            // Runs until readTag returns 0, the end-of-input marker. Each tag is (field number <<
            // 3) | wire type, so 8, 16 and 24 are fields 1, 2 and 3 carried as varints.
            for (int _tag = input.readTag(); _tag != 0; _tag = input.readTag())
            {
                int _field = _tag;
                switch (_field)
                {
                    case 8:
                        {
                            // Goes through the setter, so a repeated field keeps the last value
                            // read.
                            message.day = input.readInt32();
                            continue;
                        }
                    case 16:
                        {
                            message.month = input.readInt32();
                            continue;
                        }
                    case 24:
                        {
                            message.year = input.readInt32();
                            continue;
                        }
                }

                // Any tag not matched above, including a known field number arriving with another
                // wire type, is handed to ParseUnknownField.
                message.ParseUnknownField(_tag, input);
            }
            return message;
        }
        #endregion
    }


    #endregion

}
