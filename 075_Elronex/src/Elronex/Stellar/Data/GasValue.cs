/*
 * Decodes a fixed five-byte gas value into a site, a scaled float and over- and underrange flags.
 * The five bytes are site, a signed big-endian count, a unit code and status bits.
 */
using Elronex.Utilities.Extensions;
using Elronex.Serialization;
using Elronex.Stellar.MeasureUnit;
using Elronex.Utilities;
namespace Elronex.Stellar.Data {
    public class GasValue {
        private byte site;
        public byte Site {
            get { return this.site; }
            set { this.site = value; }
        }
        
        private float value;
        public float Value {
            get { return this.value; }
            private set { this.value = value; }
        }
        
        private bool isOverrange;
        public bool IsOverrange {
            get { return this.isOverrange; }
            private set { this.isOverrange = value; }
        }
        
        private bool isUnderrange;
        public bool IsUnderrange {
            get { return this.isUnderrange; }
            private set { this.isUnderrange = value; }
        }
        
        public GasValue(byte site, float value, bool isOverrange, bool isUnderrange) {
            this.Site = site;
            this.Value = value;
            this.IsOverrange = isOverrange;
            this.IsUnderrange = isUnderrange;
        }
        
        /// <summary>
        /// Reads data[startIndex] through data[startIndex + 4], so the array needs at least
        /// startIndex + 5 bytes.
        /// </summary>
        public static GasValue Deserialize(byte[] data, int startIndex) {
            byte site = data[startIndex];
            
            short intValue = BinaryConverter.ToInt16(data, startIndex + 1, ByteOrder.BigEndian);
            
            float multiplier = DisplayUnits.Decode(data[startIndex + 3]);
            // The value is the raw count times the unit multiplier. If Decode gave 0.1 for the
            // unit byte, a raw 0x00FA (250) would yield 25.
            float value = multiplier * intValue;
            
            // Bit 0 of the status byte marks underrange and bit 1 overrange. Both can be set at
            // once, and neither changes Value.
            bool isUnderrange = BitTools.TestBit(data[startIndex+4], 0);
            bool isOverrange = BitTools.TestBit(data[startIndex+4], 1);
            
            return new GasValue(site, value, isOverrange, isUnderrange);
        }
    }
}
