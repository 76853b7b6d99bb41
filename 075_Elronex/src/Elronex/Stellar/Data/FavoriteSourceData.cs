/*
 * Wraps a ResponseFactor for display by turning its first two bulb values into two-decimal
 * strings. It also records whether the bulb chosen by rfBulbIndex holds a usable value, and keeps
 * the tag so a row can be matched back to its source.
 */
using System;
using System.ComponentModel;

namespace Elronex.Stellar.Data
{
	public class FavoriteSourceData
	{
		/// <summary>
		/// The accepted range is inclusive at both ends, so 0.01 and 40.0 pass while 0.0 or 40.01
		/// fail; a NaN value fails both comparisons and is rejected.
		/// </summary>
		private const float MinRf = 0.01f;
		private const float MaxRf = 40.0f;
		private readonly byte _responseFactorTag;
		private string _name;
		private string _bulb1;
		private string _bulb2;

		[DisplayName("Gas")]
		public string Name
		{
			get { return _name; }
			private set { _name = value; }
		}
		[DisplayName("10.0eV RF")]
		public string Bulb1
		{
			get { return _bulb1; }
			private set { _bulb1 = value; }
		}
		[DisplayName("10.6eV RF")]
		public string Bulb2
		{
			get { return _bulb2; }
			private set { _bulb2 = value; }
		}

		public byte GetResponseFactorTag()
		{
			return _responseFactorTag;
		}

		public bool IsFavorite = false;

		public bool IsValid = false;

		public FavoriteSourceData(ResponseFactor source, int rfBulbIndex)
		{
			Name = source.Name;
			// F2 formatting uses the current culture, so 1.5 shows as "1.50" or as "1,50"
			// depending on the decimal separator.
			Bulb1 = String.Format("{0:F2}", source.Bulb1);
			Bulb2 = String.Format("{0:F2}", source.Bulb2);
			_responseFactorTag = source.ResponseFactorTag;
			IsValid = BulbValid(source, rfBulbIndex);
		}

		public static bool BulbValid(ResponseFactor source, int rfBulbIndex)
		{
			if (source == null)
				return false;
			switch (rfBulbIndex)
			{
				case 0:
					return BulbValid(source.Bulb1);
				case 1:
					return BulbValid(source.Bulb2);
				default:
					throw new Exception();
			}
		}

		private static bool BulbValid(float bulb)
		{
			if (bulb < MinRf)
				return false;
			return bulb <= MaxRf;
		}

	}
}
