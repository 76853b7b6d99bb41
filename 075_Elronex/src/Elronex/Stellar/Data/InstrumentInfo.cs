using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace Elronex.Stellar.Data
{
	/// <summary>
	///	Represents a Stellar instrument and some important engineering information about it.
	/// </summary>
	public sealed class InstrumentInfo: IStellarSerializable
	{
		#region Static Methods

		/// <summary>
		/// Deserializes a stream of bytes into an InstrumentInfo object.
		/// </summary>
		/// <param name="data">The array of bytes to be deserialized.</param>
		/// <param name="startIndex">The offset that determines the starting position in the 
		/// array where the deserialized data is to be read.</param>
		/// <returns>A deserialized InstrumentInfo object.</returns>
		public static InstrumentInfo Deserialize(byte[] data, int startIndex)
		{
			// Each byte is cast straight to a char, with no text decoding. The array must hold at
			// least startIndex + 12 bytes, or an IndexOutOfRangeException is thrown.
			StringBuilder sb = new StringBuilder();
			sb.Append((char)data[startIndex]);
			sb.Append((char)data[startIndex + 1]);
			sb.Append((char)data[startIndex + 2]);
			sb.Append((char)data[startIndex + 3]);
			sb.Append((char)data[startIndex + 4]);
			sb.Append((char)data[startIndex + 5]);
			sb.Append((char)data[startIndex + 6]);
			sb.Append((char)data[startIndex + 7]);
			String name = sb.ToString();

			SiteMap map = new SiteMap(data[startIndex + 8]);

			// The serial is rebuilt from three bytes, most significant first, so it ranges from 0
			// to 16777215. For example, bytes 0x01, 0x02, 0x03 give 0x010203 = 66051.
			int serial = data[startIndex + 9];
			serial <<= 8;
			serial += data[startIndex + 10];
			serial <<= 8;
			serial += data[startIndex + 11];

			InstrumentInfo instrumentInfo = new InstrumentInfo(name, map, serial);
			return instrumentInfo;
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the InstrumentInfo class.
		/// </summary>
		/// <param name="instName">Instrument name.</param>
		/// <param name="instMap">Sites for test.</param>
		/// <param name="factorySerial">Factory serial number.</param>
		public InstrumentInfo(string instName, SiteMap instMap, int factorySerial)
		{
			this.Name = instName;
			this.Sites = instMap;
			this.FactorySerial = factorySerial;
		}

		#region IStellarSerializable Members
		/// <summary>
		/// Serializes this instance to a byte array.
		/// </summary>
		/// <returns>Byte array</returns>
		public byte[] ToByte()
		{
			List<byte> dataList = new List<byte>();
			
			// Force the name to the correct length.
			if (Name.Length > 8)
			{
				Name = Name.Remove(8);
			}
			else if (Name.Length < 8)
			{
				Name = Name.PadRight(8);
			}

			// Instrument name, padded with spaces where needed (8 bytes)
			dataList.AddRange(Encoding.ASCII.GetBytes(Name));
			
			// Site map (1 byte)
			dataList.Add(Sites.ToByte());

			// Factory serial number (3 bytes)
			byte[] temp = BitConverter.GetBytes(FactorySerial);
			// BitConverter uses the machine byte order, so the bytes are put most significant first;
			// these are then the low three bytes of the int and the top byte is dropped.
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(temp);
			}
			dataList.Add(temp[1]);
			dataList.Add(temp[2]);
			dataList.Add(temp[3]);

			// Return
			byte[] data =  dataList.ToArray();  
			return data;			
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets the instrument name.
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the factory serial number.
		/// </summary>
		public int FactorySerial { get; private set; }

		/// <summary>
		/// Gets the site map.
		/// </summary>
		public SiteMap Sites { get; private set; }
		#endregion

		/// <inheritdoc />
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, "Name={0};Serial={1};Sites={2}",
				this.Name, this.FactorySerial.ToString(System.Globalization.CultureInfo.CurrentCulture), this.Sites);
		}

		/// <inheritdoc />
		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType()) 
				return false;

			InstrumentInfo ti = obj as InstrumentInfo;
			return Equals(this, ti);
		}
		
		private static bool Equals(InstrumentInfo a, InstrumentInfo b)
		{
			if (a == null || b == null)
				return false;
			
			// Sites are compared by their byte form, so two distinct SiteMap objects that produce
			// the same byte count as equal.
			return (a.Name == b.Name) && (a.Sites.ToByte() == b.Sites.ToByte()) && (a.FactorySerial == b.FactorySerial);
		}


		/// <inheritdoc />
		public override int GetHashCode()
		{
			// Sites are left out of the hash. This stays consistent with Equals because equal
			// instances always share Name and FactorySerial.
			return this.Name.GetHashCode() ^ this.FactorySerial.GetHashCode();
		}
	}
}
