/*
 * Holds a five-byte sensor description: site, unit kind, an encoded display-correction byte and a
 * full-scale limit written high byte first. It can be built from a raw message, from a slice at
 * any start index, or from separate values. ToByte writes the same five-byte layout that
 * Deseralize reads. The correction byte is decoded through DisplayUnits, and the result scales the
 * raw limit into SensorFullScaleLimit.
 */
using System;
using System.Collections.Generic;

namespace Elronex.Stellar.Data
{
    public class SimplifiedSensorInfo : IStellarSerializable
    {
        byte dispCorrection;
        byte site;
        ushort scaleLimit;
        private SimplifiedSensorInfo()
        { }

        /// <summary>
        /// From raw byte data
        /// </summary>
        public SimplifiedSensorInfo(byte[] raw)
        {
            // A raw message carries the same five fields at bytes 5 to 9, so the offsets here are
            // Deseralize's plus 5.
            this.site = raw[5];
            SensorUnitKind = (Elronex.Stellar.MeasureUnit.SensorInfoSensorUnitKind)raw[6];
            dispCorrection = raw[7];
            // The two bytes are swapped before BitConverter reads them. On a little-endian machine
            // the pair 0x01, 0xF4 therefore gives 500.
            scaleLimit = BitConverter.ToUInt16(new byte[] { raw[9], raw[8] }, 0);
        }

        /// <summary>
        /// Internal deseralization logic
        /// </summary>
        public static Stellar.Data.SimplifiedSensorInfo Deseralize(byte[] data, int startIndex)
        {
            return new SimplifiedSensorInfo()
            {
                site = data[startIndex],
                SensorUnitKind = (Elronex.Stellar.MeasureUnit.SensorInfoSensorUnitKind)data[startIndex + 1],
                dispCorrection = data[startIndex + 2],
                scaleLimit = BitConverter.ToUInt16(new byte[] { data[startIndex + 4], data[startIndex + 3] }, 0)
            };
        }

        /// <summary>
        /// Factory construction
        /// </summary>
        public SimplifiedSensorInfo(byte site, Elronex.Stellar.MeasureUnit.SensorInfoSensorUnitKind kind, byte correction, ushort fullScale)
        {
            this.site = site;
            SensorUnitKind = kind;
            // A correction that fails Validate is ignored, and dispCorrection keeps its default of
            // zero.
            if (Elronex.Stellar.MeasureUnit.DisplayUnits.Validate(correction))
            {
                dispCorrection = correction;
            }
            scaleLimit = fullScale;
        }
        public float CorrectionFactor
        {
            get { return Elronex.Stellar.MeasureUnit.DisplayUnits.Decode(dispCorrection); }
            set { dispCorrection = Elronex.Stellar.MeasureUnit.DisplayUnits.Encode(value); }
        }
        public Elronex.Stellar.MeasureUnit.SensorInfoSensorUnitKind SensorUnitKind { get; set; }
        /// <summary>
        /// A site outside 0 to 255 throws OverflowException instead of wrapping.
        /// </summary>
        public int Site { get { return (int)site; } set { site = checked((byte)value); } }
        public float SensorFullScaleLimit
        {
            get { return scaleLimit * CorrectionFactor; }
            // The setter divides by the current CorrectionFactor, so set the correction first. A
            // result outside the ushort range throws OverflowException.
            set { scaleLimit = checked((ushort)(value / CorrectionFactor)); }
        }

        public byte[] ToByte()
        {
            List<byte> result = new List<byte>();
            result.Add(site);
            result.Add((byte)SensorUnitKind);
            result.Add(dispCorrection);
            byte[] fullScale = BitConverter.GetBytes(scaleLimit);
            // The high byte is written first, mirroring how the limit is parsed.
            result.Add(fullScale[1]);
            result.Add(fullScale[0]);
            return result.ToArray();
        }
    }
}
