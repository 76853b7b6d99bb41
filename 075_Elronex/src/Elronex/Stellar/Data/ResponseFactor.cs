/*
 * Holds one gas entry's tag, name and three bulb response factors. It is read from a 15-byte
 * record and written back as a 14-byte record of name and bulbs only. Edits arrive through
 * UpdateFromEditData, which also overwrites Bulb3 with the edit object's fixed value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

using Elronex.Serialization;

namespace Elronex.Stellar.Data
{
	public sealed class ResponseFactor : IStellarSerializable
	{
		private const float ConversionConstant = 0.01f;

		private string _name;
		private float _bulb1;
		private float _bulb2;
		private float _bulb3;
		private byte _responseFactorTag;

		[DisplayName("Gas Tag")]
		public string Name { get { return _name; } private set { _name = value; } }

		[DisplayName("9.8 Bulb RF")]
		public float Bulb1 { get { return _bulb1; } private set { _bulb1 = value; } }

		[DisplayName("10.6 Bulb RF")]
		public float Bulb2 { get { return _bulb2; } private set { _bulb2 = value; } }

		[DisplayName("11.7 Bulb RF")]
		public float Bulb3 { get { return _bulb3; } private set { _bulb3 = value; } }

		public byte ResponseFactorTag { get { return _responseFactorTag; } private set { _responseFactorTag = value; } }
		
		public ResponseFactor(byte responseFactorTag, string name, float bulb1, float bulb2, float bulb3)
		{
			ResponseFactorTag = responseFactorTag;
			Name = name;
			Bulb1 = bulb1;
			Bulb2 = bulb2;
			Bulb3 = bulb3;
		}

		public void UpdateFromEditData(ResponseFactorEditData data)
		{
			Name = data.Name;
			Bulb1 = data.Bulb1;
			Bulb2 = data.Bulb2;
			Bulb3 = data.GetBulb3();
		}

		#region IStellarSerializable Members

		public static ResponseFactor Deserialize(byte[] data, int startIndex)
		{
			// Record layout: a tag byte, eight ASCII name bytes, then three big-endian unsigned
			// 16-bit values in hundredths, so raw 0x0064 (100) becomes 1.00.
			byte responseFactorTag = data[startIndex];
			string name = Encoding.ASCII.GetString(data, startIndex + 1, 8);
			float bulb1 = BinaryConverter.ToUInt16(data, startIndex + 9, ByteOrder.BigEndian) * ConversionConstant;
			float bulb2 = BinaryConverter.ToUInt16(data, startIndex + 11, ByteOrder.BigEndian) * ConversionConstant;
			float bulb3 = BinaryConverter.ToUInt16(data, startIndex + 13, ByteOrder.BigEndian) * ConversionConstant;
			return new ResponseFactor(responseFactorTag, name, bulb1, bulb2, bulb3);
		}

		public byte[] ToByte()
		{
			List<byte> dataList = new List<byte>();

			// The name field starts as eight spaces, so shorter names are space-padded and longer
			// ones are cut to eight characters. Each char is narrowed to its low byte.
			byte[] name = { 0x20, 0x20, 0x20, 0x20, 0x20, 0x20, 0x20, 0x20 };

			for (int i = 0; i < 8; i++)
			{
				if (Name.Length > i)
					name[i] = (byte)Name[i];
			}

			float bulb1 = this.Bulb1 * 100.0f;
			float bulb2 = this.Bulb2 * 100.0f;
			float bulb3 = this.Bulb3 * 100.0f;

			// Scaling by 100 and then casting to short truncates toward zero: 1.2345 becomes
			// 123.45, is stored as 123, and is read back as 1.23.
			bulb1 = (float)System.Math.Round(bulb1, 2);
			bulb2 = (float)System.Math.Round(bulb2, 2);
			bulb3 = (float)System.Math.Round(bulb3, 2);

			byte[] bulb1Bytes = BinaryConverter.GetBytes((short)bulb1, ByteOrder.BigEndian);
			byte[] bulb2Bytes = BinaryConverter.GetBytes((short)bulb2, ByteOrder.BigEndian);
			byte[] bulb3Bytes = BinaryConverter.GetBytes((short)bulb3, ByteOrder.BigEndian);

			// Output order is the name, then Bulb1, Bulb2 and Bulb3, with no tag byte.
			dataList.AddRange(name);
			dataList.AddRange(bulb1Bytes);
			dataList.AddRange(bulb2Bytes);
			dataList.AddRange(bulb3Bytes);

			byte[] data = dataList.ToArray();
			return data;
		}

		#endregion
	}
}
