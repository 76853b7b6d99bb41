/*
 * Packs a last-bump timestamp into four bytes. The first two bytes form a big-endian word with the
 * day in bits 11–15, the month in bits 7–10 and the year offset from 1995 in bits 0–6. The next
 * two bytes hold hour and minute. Seconds are dropped. Example: day 15, month 3, year offset 15
 * give 0x7800 + 0x180 + 0x0F = 0x798F.
 */
using System;
using Elronex.Serialization;
using Elronex.Stellar.Data;

namespace Elronex.Link.Elronex.Stellar.Data
{
	public class LastBumpTimestampParameter : IStellarSerializable
	{
		public static DateTime BadLastBumpTimestamp = new DateTime(1995, 1, 1);
		public static DateTime UnsupportedLastBumpTimestamp = new DateTime(1900, 1, 1);

		public LastBumpTimestampParameter(DateTime bumpTimestamp)
		{
			LastBumpTimestamp = bumpTimestamp;
		}

		/// <summary>
		/// Reads the word at offset 0 in big-endian order, as ToByte writes it.
		/// </summary>
		public LastBumpTimestampParameter(byte[] data)
		{
			// A field value that is not a valid date or time, such as an all-zero word giving day
			// 0 and month 0, makes the DateTime constructor throw.
			var valueLocation = (ushort) ((data[0] << 8) | data[1]);
			var day = (ushort) (valueLocation >> 11);
			var month = (ushort) ((valueLocation >> 7) & 0x0F);
			var year = (ushort) ((valueLocation & 0x7F) + 1995);
			var hour = data[2];
			var min = data[3];

			LastBumpTimestamp = new DateTime(year, month, day, hour, min, 0);
		}

		#region Properties

		public DateTime LastBumpTimestamp { get; private set; }

		#endregion

		#region IStellarSerializable Interface

		public byte[] ToByte()
		{
			var data = new byte[4];

			var day = (ushort) (LastBumpTimestamp.Day << 11);
			var month = (ushort) (LastBumpTimestamp.Month << 7);
			// Only offsets 0–127 fit in 7 bits. A larger offset would spill into the month bits.
			var year = (ushort) (LastBumpTimestamp.Year - 1995);
			var valueLocation = (ushort) (day + month + year);

			Buffer.BlockCopy(
				BinaryConverter.GetBytes(valueLocation, ByteOrder.BigEndian),
				0,
				data,
				dstOffset: 0,
				count: 2);
			data[2] = (byte) LastBumpTimestamp.Hour;
			data[3] = (byte) LastBumpTimestamp.Minute;

			return data;
		}

		public static LastBumpTimestampParameter Deserialize(byte[] data, int startIndex)
		{
			DateTime time;
			// Checks the second-to-last byte of the whole array, not one relative to startIndex. A
			// value of 0x83 returns UnsupportedLastBumpTimestamp without decoding.
			if (data[data.Length - 2] == 0x83)
			{
				time = UnsupportedLastBumpTimestamp;
			}
			else
			{
				var swappedBytes = new[] {data[startIndex + 1], data[startIndex]};
				var valueLocation = BitConverter.ToUInt16(swappedBytes, 0);
				var day = (ushort) (valueLocation >> 11);
				var month = (ushort) ((valueLocation >> 7) & 0x0F);
				var year = (ushort) ((valueLocation & 0x7F) + 1995);
				var hour = data[startIndex + 2];
				var min = data[startIndex + 3];

				time = new DateTime(year, month, day, hour, min, 0);
			}

			return new LastBumpTimestampParameter(time);
		}

		#endregion
	}
}
