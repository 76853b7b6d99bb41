/*
 * Lists eighteen cultures, each paired with a number from 0 to 17 in the order added, with en-US
 * as entry 0. GetCultures returns the entries in list order and GetNativeNames returns the native
 * names sorted. IsValid checks a number against the range 0 to 17 and rejects the sentinel 255
 * exposed as Invalid. IsValid uses a hard-coded upper bound rather than the list, so adding an
 * entry means raising 17 in both overloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elronex.Internationalization.Globalization;

namespace Elronex.Internationalization
{
	public class SupportedDeviceCultures
	{
		private readonly CultureInfoWithDeviceSupport               fallbackCulture;
		private readonly List<CultureInfoWithDeviceSupport>         supportedCultures = new List<CultureInfoWithDeviceSupport>();

		/// <summary>
		/// c'tor
		/// </summary>
		public SupportedDeviceCultures()
		{
			// IsValid accepts every value from 0 to 17, so the numbers assigned below are expected
			// to cover that range without gaps.
			fallbackCulture = new CultureInfoWithDeviceSupport("en-US", 0);
			
			// define supported cultures for gui detection order (must also add them to Resources dir)
			supportedCultures.Add(fallbackCulture);		// 0
			supportedCultures.Add(new CultureInfoWithDeviceSupport("es-ES", 1));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("de-DE", 2));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("pt-PT", 3));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("fr-FR", 4));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("da-DK", 5));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("fi-FI", 6));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("it-IT", 7));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("nb-NO", 8));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("nl-NL", 9));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("pl-PL", 10));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("sv-SE", 11));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("hu-HU", 12));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("tr-TR", 13));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("ru-RU", 14));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("el-GR", 15));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("zh-CHS", 16));
			supportedCultures.Add(new CultureInfoWithDeviceSupport("ja-JP", 17));
		}

		/// <summary>
		/// get cultures
		/// </summary>
		public CultureInfoWithDeviceSupport[] GetCultures()
		{
			// Returns a fresh array on each call, so resizing or reordering it leaves the stored
			// list untouched.
			CultureInfoWithDeviceSupport[] result = supportedCultures.ToArray();
			
			return result;
		}

		/// <summary>
		/// get sorted set of strings 
		/// </summary>
		public string[] GetNativeNames()
		{
			// Sorting uses the default comparer, which follows the current culture, so indices
			// here do not match those of GetCultures.
			List<string> names = supportedCultures.Select(c => c.NativeName).ToList();

			names.Sort();

			return names.ToArray();
		}

		public bool IsValid(int languageId)
		{
			// An int equal to 255 matches Invalid after widening and is rejected before the range
			// check.
			if (languageId == Invalid)
			{
				return false;
			}
			return languageId <= 17;
		}

		public bool IsValid(byte languageId)
		{
			// For a byte, 0 to 17 pass, and 18 to 254 fail the range check below, just as 255
			// fails here.
			if (languageId == Invalid)
			{
				return false;
			}
			return languageId <= 17;
		}

		/// <summary>
		/// Sentinel meaning no language; it is a property, so it cannot serve as a constant in
		/// switch labels or attribute arguments.
		/// </summary>
		public static byte Invalid
		{
			get { return 255; }
		}
	}
}
