/*
 * Converts a response-factor record to and from a 16-byte big-endian layout: an add-or-change
 * byte, a tag byte, an 8-character ASCII name, then three two-byte bulb values stored in
 * hundredths. Deserialize reads this layout from an offset in a buffer. ToByte writes the fields
 * in the same order.
 */
using System.Collections.Generic;
using System.Text;
using Elronex.Serialization;

namespace Elronex.Stellar.Data
{
  public class ResponseFactorParameter : IStellarSerializable
  {
    public string Name { get; private set; }

    public float Bulb1 { get; private set; }

    public float Bulb2 { get; private set; }

    public float Bulb3 { get; private set; }

    public AddOrChange AddOrChange { get; private set; }

    public byte ResponseFactorTag { get; private set; }

    public ResponseFactorParameter
      (
      AddOrChange modifyParam,
      byte responseFactorTag, string name,
      float bulb1, float bulb2, float bulb3
      )
    {
      this.ResponseFactorTag = responseFactorTag;
      this.Name = name;
      this.Bulb1 = bulb1;
      this.Bulb2 = bulb2;
      this.Bulb3 = bulb3;
      this.AddOrChange = modifyParam;
    }

    public static ResponseFactorParameter Deserialize(byte[] data, int startIndex)
    {
      var addOrChange = (AddOrChange)data[startIndex];
      var responseFactorTag = data[startIndex + 1];
      // The name is always read as exactly 8 bytes, so any padding spaces written by ToByte stay
      // in Name and are not trimmed.
      var name = Encoding.ASCII.GetString(data, startIndex + 2, 8);
      // Stored values are in hundredths, so a raw value of 150 becomes 1.5f.
      var bulb1 = BinaryConverter.ToUInt16(data, startIndex + 10, ByteOrder.BigEndian) * 0.01f;
      var bulb2 = BinaryConverter.ToUInt16(data, startIndex + 12, ByteOrder.BigEndian) * 0.01f;
      var bulb3 = BinaryConverter.ToUInt16(data, startIndex + 14, ByteOrder.BigEndian) * 0.01f;

      return new ResponseFactorParameter(addOrChange, responseFactorTag, name, bulb1, bulb2, bulb3);
    }

    public byte[] ToByte()
    {
      var list = new List<byte>();

      // The buffer starts as eight spaces. A name shorter than 8 characters is padded with spaces,
      // and a longer one is cut to its first 8. Each char is cast straight to a byte.
      var name = new byte[] { 32, 32, 32, 32, 32, 32, 32, 32 };
      for (var i = 0; i < 8; i++)
        if (this.Name.Length > i)
          name[i] = (byte)this.Name[i];

      float bulb1 = Bulb1 * 100;
      float bulb2 = Bulb2 * 100;
      float bulb3 = Bulb3 * 100;

      // After rounding, the cast to short drops any fraction. For example, 1.5 becomes 150, which
      // is written big-endian as 0x00 0x96.
      bulb1 = (float)System.Math.Round(bulb1, 2);
      bulb2 = (float)System.Math.Round(bulb2, 2);
      bulb3 = (float)System.Math.Round(bulb3, 2);

      var bulb1Bytes = BinaryConverter.GetBytes((short)bulb1, ByteOrder.BigEndian);
      var bulb2Bytes = BinaryConverter.GetBytes((short)bulb2, ByteOrder.BigEndian);
      var bulb3Bytes = BinaryConverter.GetBytes((short)bulb3, ByteOrder.BigEndian);

      // The field order must match the offsets Deserialize reads: 0, 1, 2 to 9, 10, 12 and 14.
      list.Add((byte)this.AddOrChange);
      list.Add(this.ResponseFactorTag);
      list.AddRange(name);
      list.AddRange(bulb1Bytes);
      list.AddRange(bulb2Bytes);
      list.AddRange(bulb3Bytes);
      var param = list.ToArray();
      return param;
    }
  }
}
