/*
 * Reads sensor limit entries from an XML resource embedded in the executing assembly and caches
 * them in a static list on first request. LoadManifest yields one SensorLimitData per Limit
 * element, taking its numbers, names and range type from that element's attributes. Later calls
 * return the same list instance, so a change made through it is seen by every caller.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Reflection;


namespace Elronex.Stellar.Limits
{
	public static class SensorRangeFactory
	{
		#region Public Functions

		public static List<SensorLimitData> GetPredifinedRanges()
		{
			if (sensorLimits == null)
			{
				sensorLimits = new List<SensorLimitData>();
				// AddRange enumerates the iterator, so the resource is opened and parsed during
				// this call.
				sensorLimits.AddRange(LoadManifest());
			}
			return sensorLimits;
		}

		#endregion
	
		#region Private Methods

		private static Stream GetResourceStream(string resourceFile)
		{
			Assembly resAssembly = Assembly.GetExecutingAssembly();
			// GetManifestResourceStream returns null when no resource of that name is embedded.
			Stream dataStream = resAssembly.GetManifestResourceStream(resourceFile);
			return dataStream;
		}

		private static IEnumerable<SensorLimitData> LoadManifest()
		{
			using (Stream dataStream = GetResourceStream("Elronex.Link.Elronex.Stellar.Limits.limits.xml"))
			using (XmlReader xr = new XmlTextReader(dataStream) { XmlResolver = null })
			{
				XmlDocument xmlDoc = new XmlDocument();
				// With null resolvers on both the reader and the document, external references in
				// the XML are not fetched.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load(xr);
				// The path matches Limit elements at any depth under any Limits element, so nested
				// grouping elements are also included.
				XmlNodeList node = xmlDoc.SelectNodes("//Limits//Limit");
				if (node != null)
					foreach (XmlNode prop in node)
					{
						// Invariant culture makes '.' the decimal separator whatever the machine's
						// locale is.
						double lowValue =
							double.Parse(prop.Attributes["lowValue"].Value, System.Globalization.CultureInfo.InvariantCulture);
						double highValue =
							double.Parse(prop.Attributes["highValue"].Value, System.Globalization.CultureInfo.InvariantCulture);
						// Enum.Parse here is case-sensitive and throws for a name that RangeType
						// does not define.
						SensorLimitData data = SensorLimitData.New(prop.Attributes["device"].Value,
																	prop.Attributes["sensor"].Value,
																	prop.Attributes["unit"].Value,
																	(RangeType) Enum.Parse(typeof (RangeType), prop.Attributes["type"].Value),
																	lowValue,
																	highValue);
						yield return data;
					}
		    }
        }
		#endregion

		/// <summary>
		/// Null until the first GetPredifinedRanges call fills it.
		/// </summary>
		private static List<SensorLimitData> sensorLimits;
	}
}
