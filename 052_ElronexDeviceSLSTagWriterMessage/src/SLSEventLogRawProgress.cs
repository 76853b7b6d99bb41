/*
 * A progress report for a raw event log transfer, carrying the amount received against the total
 * as two int fields. Equals compares both counters directly. GetHashCode joins their decimal text
 * and hashes it, so equal objects share a hash. ToString renders the pair for display.
 */
using System.ComponentModel;
using System.Text;
using ProtoBuf;

namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"SLSEventLogRawProgress")]
    public class SLSEventLogRawProgress : ISLSMessage, ITWN4Message, IExtensible
    {
        #region ISLSMessage Members
        #endregion
        #region Public Methods
        public bool Equals(SLSEventLogRawProgress other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares the counters themselves rather than hashes, so distinct progress values
            // never compare equal by chance.
            return length_received == other.length_received && length_total == other.length_total;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (obj.GetType() != typeof(SLSEventLogRawProgress))
            {
                return false;
            }
            return Equals((SLSEventLogRawProgress)obj);
        }

        public override int GetHashCode()
        {
            var sb = new StringBuilder();

            // Example: received 12 and total 3 give the text "123", the same as received 1 and
            // total 23. That only shares a hash bucket, since Equals checks the fields.
            sb.Append(length_received);
            sb.Append(length_total);

            return (sb.ToString().GetHashCode());
        }
        #endregion
        #region Operators

        public static bool operator ==(SLSEventLogRawProgress left, SLSEventLogRawProgress right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(SLSEventLogRawProgress left, SLSEventLogRawProgress right)
        {
            return !Equals(left, right);
        }
        #endregion

        public override string ToString()
        {
            // Example: total 100 and received 40 give "Total: 100 / Received: 40". Total is
            // printed first even though received is the later field.
            return string.Format("Total: {0} / Received: {1}", length_total, length_received);
        }

        #region Constructors

        public SLSEventLogRawProgress() {
        }
        #endregion

        #region Properties

        private int _length_total;
        /// <summary>
        /// TwosComplement writes the int as a plain varint, so a negative value takes ten bytes.
        /// DefaultValue of 0 lets protobuf-net omit a zero, which reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"length_total", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int length_total
        {
            get { return _length_total; }
            set { _length_total = value; }
        }
        private int _length_received;
        /// <summary>
        /// Same encoding and default as length_total; a zero count is omitted on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"length_received", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int length_received
        {
            get { return _length_received; }
            set { _length_received = value; }
        }
        #endregion

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        private IExtension extensionObject;
    }
}
