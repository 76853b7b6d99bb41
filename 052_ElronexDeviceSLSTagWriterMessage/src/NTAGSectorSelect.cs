/*
 * Selects an NTAG sector by number through one required protobuf-net field. Equals compares hash
 * codes, and int.GetHashCode returns the value itself. Two messages are therefore equal exactly
 * when their sector numbers match, for example 1 and 1 but not 1 and 2.
 */
using ProtoBuf;
using System;


namespace Elronex.Device.SLS.TagWriter.Messages
{
    [ProtoContract(Name = @"NTAGSectorSelect")]
    public partial class NTAGSectorSelect : ITWN4Message,  IExtensible
    {
        /// <summary>
        /// Required, so sector 0 is written instead of omitted.
        /// </summary>
        private int _sector;

        public bool Equals(NTAGSectorSelect other)
        {
            // The overloaded == resolves to object.Equals(other, null), which is true only when
            // other is null, so there is no recursion.
            if (other == null)
                return false;
            else if (ReferenceEquals(this, other))
                return true;
            else
                return object.Equals(other.GetHashCode(), this.GetHashCode());
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            else if (ReferenceEquals(this, obj))
                return true;
            else if (obj.GetType() != typeof(NTAGSectorSelect))
                return false;
            // Reached only for the exact type.
            return Equals((NTAGSectorSelect)obj);
        }

        public override int GetHashCode()
        {            
            return sector.GetHashCode();
        }

        public static bool operator ==(NTAGSectorSelect left, NTAGSectorSelect right) => object.Equals(left, right);

        public static bool operator !=(NTAGSectorSelect left, NTAGSectorSelect right) => !object.Equals(left, right);

        public NTAGSectorSelect() { }

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"sector", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int sector
        {
            get { return _sector; }
            set { _sector = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing) => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
