/*
 * Chooses which embedded resource set supplies UI strings for a culture, and returns strings,
 * fonts and formatted numbers for that culture. SetCurrentCultureInfo maps the culture name to a
 * resource base name. It probes that set through GetString, falls back to the base set if the
 * probe throws, and then sets both the thread's culture and UI culture. All members share static
 * state: the chosen culture and two ResourceManager instances, one switched per culture and one
 * fixed on the base set, which GetString consults whenever the first returns null. Until
 * SetCurrentCultureInfo runs, lookups use the base set and number formatting uses the installed UI
 * culture.
 */
using System;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Reflection;
using System.Drawing;
namespace Elronex.Internationalization
{
	public static class ResourceStrings
	{
		// ----------------------------------------------------------------------------
		// constant data
		// ----------------------------------------------------------------------------
		const string ResourceFileLocation = @"Elronex.Internationalization.Properties.";
		const string FallbackResource     = "resources";   // fallback file for untranslated strings

		// ----------------------------------------------------------------------------
		// static data members
		// ----------------------------------------------------------------------------
		static CultureInfo			   currentCulture;
		/// <summary>
		/// Switched by SetCurrentCultureInfo; it starts on the base set so GetString works before
		/// any culture is chosen.
		/// </summary>
		static ResourceManager         resourceManager = CreateManager(FallbackResource);
		/// <summary>
		/// Never reassigned; GetString asks it for any key the culture-specific manager returns
		/// null for.
		/// </summary>
		static ResourceManager         fallbackResourceManager = CreateManager(FallbackResource);

		// ----------------------------------------------------------------------------
		// static methods
		// ----------------------------------------------------------------------------

		/// <summary>
		/// get current resource culture
		/// </summary>
		// ----------------------------------------------------------------------------
		public static CultureInfo GetCurrentResourceCulture()
		{
			// Null until SetCurrentCultureInfo has run, so callers get the installed UI culture
			// instead.
			if (currentCulture == null)
			{
				return CultureInfo.InstalledUICulture;
			}
			return currentCulture;
		}

		public static void SetCurrentCultureInfo(CultureInfo cultInfo)
		{
			// Stored normalized, so a 'zh-CHS' argument is kept as 'zh-CN'; a null argument throws
			// here because its Name is read.
			currentCulture = GetNormalizedCulture(cultInfo) as CultureInfo;

			// Names matching none of the prefixes below keep this value, and if its resources are
			// missing, the probe further down replaces it with the base set.
			string resourceManagerTypeString = "resources_en";
			
			// Prefixes are tested in order, so 'fr-CA' must stay ahead of 'fr': 'fr-CA' picks
			// resources_fr-CA while 'fr-BE' falls through to resources_fr. The original name is
			// tested, not the normalized one, so 'zh-CHS' still reaches its own branch.
			if (cultInfo.Name.StartsWith("en")) resourceManagerTypeString = FallbackResource;
			else if (cultInfo.Name.StartsWith ("de"))    resourceManagerTypeString = "resources_de";
			else if (cultInfo.Name.StartsWith ("fr-CA")) resourceManagerTypeString = "resources_fr-CA";
			else if (cultInfo.Name.StartsWith ("fr"))    resourceManagerTypeString = "resources_fr";
			else if (cultInfo.Name.StartsWith ("it-IT")) resourceManagerTypeString = "resources_it-IT";
			else if (cultInfo.Name.StartsWith ("da-DK")) resourceManagerTypeString = "resources_da-DK";
			else if (cultInfo.Name.StartsWith ("el-GR")) resourceManagerTypeString = "resources_el-GR";
			else if (cultInfo.Name.StartsWith ("es-ES")) resourceManagerTypeString = "resources_es-ES";
			else if (cultInfo.Name.StartsWith ("es-MX")) resourceManagerTypeString = "resources_es-MX";
			else if (cultInfo.Name.StartsWith ("fi"))    resourceManagerTypeString = "resources_fi";
			else if (cultInfo.Name.StartsWith ("hu-HU")) resourceManagerTypeString = "resources_hu-HU";
			else if (cultInfo.Name.StartsWith ("ja-JP")) resourceManagerTypeString = "resources_ja-JP";
			else if (cultInfo.Name.StartsWith ("nb-NO")) resourceManagerTypeString = "resources_nb-NO";
			else if (cultInfo.Name.StartsWith ("nl"))    resourceManagerTypeString = "resources_nl";
			else if (cultInfo.Name.StartsWith ("pl"))    resourceManagerTypeString = "resources_pl";
			else if (cultInfo.Name.StartsWith ("pt-BR")) resourceManagerTypeString = "resources_pt-BR";
			else if (cultInfo.Name.StartsWith ("pt-PT")) resourceManagerTypeString = "resources_pt-PT";
			else if (cultInfo.Name.StartsWith ("ru"))    resourceManagerTypeString = "resources_ru";
			else if (cultInfo.Name.StartsWith ("sv-SE")) resourceManagerTypeString = "resources_sv-SE";
			else if (cultInfo.Name.StartsWith ("tr"))    resourceManagerTypeString = "resources_tr";
			else if (cultInfo.Name.StartsWith ("zh-CHS"))resourceManagerTypeString = "resources_zh-CHS";
			
			resourceManager = CreateManager(resourceManagerTypeString);

			// The probe relies on resourceManager having already been replaced, since
			// ResourceFileExists reads that field through GetString.
			if (!ResourceFileExists())
			{
				resourceManager = CreateManager(FallbackResource);
			}
			
			// Both thread cultures receive the normalized culture, which then governs
			// culture-sensitive formatting and resource lookup on this thread.
			Thread.CurrentThread.CurrentCulture = GetNormalizedCulture(currentCulture) as CultureInfo;

			Thread.CurrentThread.CurrentUICulture = currentCulture;
		}

		private static ResourceManager CreateManager(string sourceFile)
		{
			// Resources are looked up in this assembly under the prefixed base name, e.g.
			// 'Elronex.Internationalization.Properties.resources_fr'.
			return new ResourceManager(ResourceFileLocation + sourceFile, Assembly.GetExecutingAssembly());
		}

		private static bool ResourceFileExists()
		{
			// Reports false only when the lookup throws MissingManifestResourceException; a key
			// that is merely absent still counts as present, because GetString then returns the
			// fallback value or an empty string.
			bool ok = false;

			try
			{
				GetString("resAppName");
				ok = true;
			}
			catch (MissingManifestResourceException)
			{
			}

			return ok;
		}

		/// <summary>
		/// get resource based on current culture
		/// </summary>
		// ----------------------------------------------------------------------------
		public static string GetString(string resourceName)
		{
			// The culture-specific set is asked first and the base set second, and an empty string
			// is returned when neither has the key, so callers never receive null; a missing
			// resource set still throws.
			return resourceManager.GetString(resourceName) ?? fallbackResourceManager.GetString(resourceName) ?? "";
		}

		// ----------------------------------------------------------------------------
		public static Font GetFont(string fontName, int fontSize, FontStyle fontStyle)
		{
			// fontName is a resource key, not a family name, so each culture's resources can name
			// its own font.
			string fName = GetString(fontName);

			Font f = new Font(fName, fontSize, fontStyle);

			return f;
		}

		// ----------------------------------------------------------------------------
		public static String FormatNumber(string format, double number)
		{
			// Uses the chosen culture, or the installed UI culture before one is set; for example,
			// format 'N2' with 1234.5 under de-DE gives '1.234,50'.
			return number.ToString(format, GetNormalizedCulture(GetCurrentResourceCulture()));
		}

		/// <summary>
		/// get number format for curent culture
		///   return CultureInfo for chinese instead of chs...
		/// </summary>
		// ----------------------------------------------------------------------------
		private static IFormatProvider GetNormalizedCulture(CultureInfo cult)
		{
			// Only this exact name is swapped; every other culture is returned unchanged.
			if (cult.Name.Equals("zh-CHS"))
			{
				return new CultureInfo("zh-CN");
			}

			return cult;
		}

		/// <summary>
		/// capitalize first letter of displayed language
		/// </summary>
		// ----------------------------------------------------------------------------
		public static string Capitalize(CultureInfo cult)
		{
			// Japanese and Chinese native names are returned unchanged, since their scripts have
			// no letter case.
			if (cult.Name.StartsWith("ja") || cult.Name.StartsWith("zh"))
				return cult.NativeName;

			// Only the first character is upper-cased, using the current culture's rules; e.g. a
			// name 'dansk (Danmark)' becomes 'Dansk (Danmark)'.
			string nativeString = cult.NativeName.Substring(0, 1);
			nativeString = nativeString.ToUpper();
			nativeString += cult.NativeName.Substring(1, cult.NativeName.Length - 1);

			return nativeString;
		}
	}
}
