/*
 * Holds a fixed list of twenty-one cultures, with en-US first, for the UI to offer or detect from.
 * Callers get either the cultures in list order or their native names sorted alphabetically, so
 * positions in the two arrays do not line up.
 */
using System;
using System.Globalization;
using System.Collections.Generic;

namespace Elronex.Internationalization
{
	/// <summary>
	/// support for languages/culture
	/// </summary>
	public class SupportedCultures
	{
		private readonly CultureInfo               fallbackCulture;
		private readonly List<CultureInfo>         supportedCultures = new List<CultureInfo>();

		/// <summary>
		/// c'tor
		/// </summary>
		public SupportedCultures()
		{
			// Kept as a field and added first, so the fallback is always the first entry returned
			// by GetCultures.
			fallbackCulture = new CultureInfo("en-US");

			// define supported cultures for gui detection order (must also add them to Resources dir)

			supportedCultures.Add(fallbackCulture);
			supportedCultures.Add(new CultureInfo("da-DK"));
			supportedCultures.Add(new CultureInfo("de-DE"));
			supportedCultures.Add(new CultureInfo("el-GR"));
			supportedCultures.Add(new CultureInfo("es-ES"));
			supportedCultures.Add(new CultureInfo("es-MX"));
			supportedCultures.Add(new CultureInfo("fi-FI"));
			supportedCultures.Add(new CultureInfo("fr-CA"));
			supportedCultures.Add(new CultureInfo("fr-FR"));
			supportedCultures.Add(new CultureInfo("hu-HU"));
			supportedCultures.Add(new CultureInfo("it-IT"));
			supportedCultures.Add(new CultureInfo("ja-JP"));
			supportedCultures.Add(new CultureInfo("nb-NO"));
			supportedCultures.Add(new CultureInfo("nl-NL"));
			supportedCultures.Add(new CultureInfo("pl-PL"));
			supportedCultures.Add(new CultureInfo("pt-BR"));
			supportedCultures.Add(new CultureInfo("pt-PT"));
			supportedCultures.Add(new CultureInfo("ru-RU"));
			supportedCultures.Add(new CultureInfo("sv-SE"));
			supportedCultures.Add(new CultureInfo("tr-TR"));
			supportedCultures.Add(new CultureInfo("zh-CHS"));
		}

		/// <summary>
		/// get cultures
		/// </summary>
		public CultureInfo[] GetCultures()
		{
			// Returns a new array on each call, so callers cannot change the stored list through
			// it.
			return supportedCultures.ToArray();
		}

		/// <summary>
		/// get sorted set of strings 
		/// </summary>
		public string[] GetNativeNames()
		{
			List<string> names = new List<string>();

			foreach (CultureInfo ci in supportedCultures)
			{
				names.Add(ci.NativeName);
			}

			// Sorted with the default string comparison, which follows the current culture, so the
			// order can change after SetCurrentCultureInfo switches the thread culture.
			names.Sort();

			return names.ToArray();
		}
	}
}
