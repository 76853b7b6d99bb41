/*
 * Editable copy of a ResponseFactor's name and first two bulbs. RestoreFromSource copies the
 * values in and marks the state Fresh, and UpdateToSource pushes them back and marks it Saved.
 * Clip forces values into the device's limits before saving: the bulbs go into a range whose floor
 * depends on forSirius, and the name becomes eight uppercase characters from a fixed set.
 */
using System.ComponentModel;

namespace Elronex.Stellar.Data
{
	public class ResponseFactorEditData
	{
		private const float MinRfSirius = 0.01f;
		private const float MinRf = 0.1f;
		private const float MaxRf = 40.0f;

		private readonly ResponseFactor _source;

		private string _name;
		private float _bulb1;
		private float _bulb2;

	    private readonly bool _valid = false;

		[DisplayName("Gas Tag")]
		public string Name { get { return _name; } set { _name = value; } }

		[DisplayName("10.0eV Bulb RF")]
		public float Bulb1 { get { return _bulb1; } set { _bulb1 = value; } }

		[DisplayName("10.6eV Bulb RF")]
		public float Bulb2 { get { return _bulb2; } set { _bulb2 = value; } }

        public float GetBulb3()
        {
            // This is the value UpdateFromEditData stores into the source's Bulb3 on every save.
            return 1.0f;
        }

		public ResponseFactorEditState EditState = ResponseFactorEditState.Fresh;

		public ResponseFactorEditData(ResponseFactor source)
		{
			_source = source;
			// With no source, the fields stay at their defaults and IsValid reports false.
			if (source == null)
				return;
			_valid = true;
			RestoreFromSource();
		}

		public void UpdateToSource()
		{
			_source.UpdateFromEditData(this);
			EditState = ResponseFactorEditState.Saved;
		}

		public void RestoreFromSource()
		{
			Name = _source.Name;
			Bulb1 = _source.Bulb1;
			Bulb2 = _source.Bulb2;
			EditState = ResponseFactorEditState.Fresh;
		}

		public bool IsValid()
		{
			return _valid;
		}

		public static void Clip(ResponseFactorEditData factor, bool forSirius)
		{
			if (factor == null)
				return;
			float minRf = forSirius ? MinRfSirius : MinRf;
			factor.Bulb1 = ClipBulb(factor.Bulb1, minRf);
			factor.Bulb2 = ClipBulb(factor.Bulb2, minRf);
			factor.Name = AdjustName(factor.Name);
		}

		private static float ClipBulb(float bulb, float minRf)
		{
			// Zero is kept as zero rather than raised to the minimum. Otherwise, with forSirius
			// false, 0.05 becomes 0.1 and 55 becomes 40.
			if (bulb.Equals(0.0f))
				return 0.0f;
			if (bulb < minRf)
				return minRf;
			return bulb > MaxRf ? MaxRf : bulb;
		}

		private static string AdjustName(string name)
		{
			// Example: "tolüene12" is cut to "tolüene1", then uppercased with the disallowed ü
			// replaced, giving "TOL?ENE1".
			char[] chars = AdjustString(name, 8).ToCharArray();
			for (int i = 0; i < 8; i++)
				AdjustChar(ref chars[i]);
			return new string(chars);
		}

		internal static string AdjustString(string name, int length)
		{
			if (name.Length <= length)
				name = name.PadRight(length, ' ');
			else
				name = name.Substring(0, length);
			return name;
		}

		private enum CharType
		{
			UpperAscii,
			LowerAscii,
			Digit,
			Allowed,
			Unallowed
		}

		private static CharType GetCharType(char c)
		{
			if (c >= 0x41 && c <= 0x5A)
				return CharType.UpperAscii;
			if (c >= 0x61 && c <= 0x7A)
				return CharType.LowerAscii;
			if (c >= 0x30 && c <= 0x39)
				return CharType.Digit;
			if (CharIsIn(c, "!#$%&'()*+,-./:;<=>?@[]^_ " + '"' + '\\'))
				return CharType.Allowed;
			return CharType.Unallowed;
		}

		private static bool CharIsIn(char c, string mask)
		{
			foreach (char ch in mask)
			{
				if (c == ch)
					return true;
			}
			return false;
		}

		private static void AdjustChar(ref char c)
		{
			switch (GetCharType(c))
			{
				case CharType.UpperAscii:
				case CharType.Digit:
				case CharType.Allowed:
					break;
				case CharType.LowerAscii:
					// Subtracting 0x20 maps a lowercase ASCII letter to its uppercase form, for
					// example 'a' (0x61) to 'A' (0x41).
					c = (char)(c - 0x20);
					break;
				case CharType.Unallowed:
					c = '?';
					break;
			}
		}
	}
}
