/*
 * Replaces four fixed mission identifier strings inside the bound text with localized mission
 * names from Resources. Every occurrence is substituted, so text containing several identifiers is
 * fully translated, and any other text stays as it is.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Elronex.AlphaControl.Properties;

namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Converts MissionId guids to human readable string
    /// </summary>
    public class MissionToStringConverter : IValueConverter
    {
        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            // Null or empty input gives null. The cast expects a string and does not guard against
            // other types.
            if (string.IsNullOrEmpty((string)value))
                return null;
            var text = ( string )value;
            // Whitespace-only text is returned unchanged.
            if ( string.IsNullOrWhiteSpace( text ) )
                return value;

            // String.Replace matches ordinally and case-sensitively, so an identifier in a
            // different letter case or without braces is left as it is.
            string result = text.Replace(
                "{00000000-0000-0000-0000-000000000001}",
                Resources.TelemetryMissionSearchAndRescue );
            result = result.Replace(
                "{00000000-0000-0000-0000-000000000002}",
                Resources.TelemetryMissionFireFighting );
            result = result.Replace(
                "{00000000-0000-0000-0000-000000000003}",
                Resources.TelemetryMissionSafetyTeam );
            result = result.Replace(
                "{00000000-0000-0000-0000-000000000004}",
                Resources.TelemetryMissionChemicalProtectionSuit);

            return result;
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException( );
        }
    }
}
