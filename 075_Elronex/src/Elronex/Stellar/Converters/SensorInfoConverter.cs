/*
 * Reads and writes a sensor-info record. The record holds a site byte, a 4-character cell type, a
 * 4-character unit label, an encoded display-unit byte, a 16-bit limit stored high byte first,
 * and, in some layouts, a sensor type byte. ConvertSensorInfo picks the start offset from the
 * array length and wraps any parse failure in DataFormatException. Serialize writes the 13-byte
 * form with no leading bytes, the same layout the parser reads from a 13-byte array.
 */
namespace Elronex.Stellar.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Elronex.Stellar.Data;
    using Elronex.Stellar.MeasureUnit;
    using Elronex.Stellar.Primitives;
    using Elronex.Utilities;

    public static class SensorInfoConverter
    {
        public static SensorInfo ConvertSensorInfo(byte[] raw)
        {
            try
            {
                return ConvertImpl(raw);
            }
            catch (Exception e)
            {
                throw new DataFormatException("Could not convert sensor info.", e);
            }
        }

        private static SensorInfo ConvertImpl(byte[] raw)
        {
            SensorType sensorType = SensorType.Unknown;
            // 20-byte arrays start the fields at 5, and 12- or 13-byte arrays start them at 0. Any
            // other length also uses 5, so a short array fails with an index error that becomes
            // DataFormatException.
            int offset = 5;
            if (raw.Length == 20) offset = 5;
            if (raw.Length == 12)
            {
                offset = 0;
            }
            if (raw.Length == 13)
            {
                offset = 0;
            }

            byte site = raw[offset];

            var builder = new StringBuilder();
            // Each byte becomes one char. Trim then removes the space padding that Serialize adds
            // to short names.
            builder.Append(new[] { (char)raw[offset + 1], (char)raw[offset + 2], (char)raw[offset + 3], (char)raw[offset + 4] });
            var cellType = builder.ToString().Trim();
            builder.Remove(0, builder.Length);
            builder.Append(new[] { (char)raw[offset + 5], (char)raw[offset + 6], (char)raw[offset + 7], (char)raw[offset + 8] });
            var uom = builder.ToString().Trim();
            var exp = DisplayUnits.Decode(raw[offset + 9]);
            // The swap is applied to raw itself, not a copy, before BitConverter reads the limit
            // that is stored high byte first.
            BitTools.ByteSwap(raw, offset + 10);
            var limit = BitConverter.ToInt16(raw, offset + 10);

            if (raw.Length == 20)
            {
                // Index 17 in a 20-byte array or 12 in a 13-byte array. A 12-byte array has no
                // type byte and keeps SensorType.Unknown.
                sensorType = (SensorType)raw[offset + 12];
            }
            if (raw.Length == 13)
            {
                sensorType = (SensorType)raw[offset + 12];
            }

            return new SensorInfo(sensorType, cellType, uom, limit, exp, site);
        }

        public static byte[] Serialize(SensorInfo sensorInfo)
        {
            var result = new List<byte> { (byte)sensorInfo.Site };
            // The truncated or padded names are assigned back to the passed sensorInfo, so the
            // caller's object is changed.
            if (sensorInfo.CellTypeName.Length > 4)
                sensorInfo.CellTypeName = sensorInfo.CellTypeName.Remove(4);
            else if (sensorInfo.CellTypeName.Length < 4)
                sensorInfo.CellTypeName = sensorInfo.CellTypeName.PadRight(4, ' ');
            for (int index = 0; index < sensorInfo.CellTypeName.Length; index++)
                result.Add(BitConverter.GetBytes(sensorInfo.CellTypeName[index])[0]);
            if (sensorInfo.UnitLabel.Length > 4)
                sensorInfo.UnitLabel = sensorInfo.UnitLabel.Remove(4);
            else if (sensorInfo.UnitLabel.Length < 4)
                sensorInfo.UnitLabel = sensorInfo.UnitLabel.PadRight(4, ' ');
            for (int index = 0; index < sensorInfo.UnitLabel.Length; index++)
                result.Add(BitConverter.GetBytes(sensorInfo.UnitLabel[index])[0]);
            result.Add(DisplayUnits.Encode(sensorInfo.ResolutionFactor));
            byte[] limitByte = BitConverter.GetBytes(sensorInfo.SensorLimit);
            // The high byte is written first (index 1 on a little-endian machine), matching the
            // swap done when parsing.
            result.Add(limitByte[1]);
            result.Add(limitByte[0]);
            result.Add((byte)sensorInfo.SensorType);

            // The result is 1+4+4+1+2+1 = 13 bytes.
            byte[] bytes = result.ToArray();
            return bytes;
        }
    }
}
