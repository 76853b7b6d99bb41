using System;

namespace Elronex.Link.Storage
{
	/// <summary>
	/// Service to make sure the correct DateTime format is used regardless of the clients local platform.
	/// </summary>
	internal sealed class GenericDateTimeFormatProvider : IFormatProvider
	{
		/// <summary>
		/// Initialisation.
		/// </summary>
		public GenericDateTimeFormatProvider()
		{
		}

		/// <summary>
		/// Interface member to provide the usable DateTime format.
		/// </summary>
		/// <returns>a format object to parse and format time.</returns>
		public object GetFormat(Type formatType)
		{
			// formatType is ignored: every request gets the en-US date format, even for numbers.
			return englishUsCulture.DateTimeFormat;
		}

		/// <summary>
		/// Built once per provider and reused by every GetFormat call.
		/// </summary>
		private readonly System.Globalization.CultureInfo englishUsCulture = new System.Globalization.CultureInfo("en-US");
	}
}
