using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Converters
{
    /// <summary>
    /// Converts a System.TimeSpan into a string
    /// </summary>
    public class TimeSpanToStringConverter : IValueConverter
    {
        #region Private

        /// <summary>
        /// String to force hours, minutes and seconds
        /// </summary>
        private const string ParameterHoursMinutesSeconds = "HrMinSec";

        /// <summary>
        /// String to show hours only when the time span is at least one hour
        /// </summary>
        private const string ParameterHoursWhenRequiredMinutesSeconds = "Hr?MinSec";

        /// <summary>
        /// String to force time value to only be minutes
        /// </summary>
        private const string ParameterMinutes = "Min";

        #endregion Private

        #region Public

        /// <summary>
        /// Converts a C# TimeSpan to a string
        /// </summary>
        /// <param name="values">Timespan to convert</param>
        /// <param name="targetType">Unused</param>
        /// <param name="parameter">Format type according to Convert.ParameterXXXX constants</param>
        /// <param name="culture">The culture that defines the time separator "HHh divider MMm"</param>
        /// <returns>The converted string</returns>
        public object Convert(object values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // Null shows as zero. A non-TimeSpan value or a non-string parameter throws, and
                // the catch returns UnsetValue.
                TimeSpan span = (values == null ? TimeSpan.Zero : (TimeSpan)values);

                // With no parameter or an unknown one, minutes and seconds are shown, with minutes
                // taken from TotalMinutes: 1:02:05 gives "62:05". In the hour formats, TotalHours
                // is truncated, so 26:03:00 shows "26:03:00". "Hr?MinSec" under one hour falls
                // back to the minutes form.
                if (parameter != null)
                {
                    // Matching is case-insensitive, so "hrminsec" also works.
                    string param = ((string)parameter).ToUpper();
                    // "Min" shows only the minutes component, 0 to 59, so 1:02:05 gives "02" plus
                    // Suffix.
                    if (param.Equals(ParameterMinutes.ToUpper()))
                    {
                        // Minutes only e.g.  "(MM)m"
                        return string.Format("{0:D2}{1}", span.Minutes, this.Suffix);
                    }
                    else if (param.Equals(ParameterHoursMinutesSeconds.ToUpper()) || (param.Equals(ParameterHoursWhenRequiredMinutesSeconds.ToUpper()) && span.TotalHours >= 1))
                    {
                        // Hours, Minutes, Seconds)
                        return string.Format("{0:D2}{1}{2:D2}{1}{3:D2}{4}", (int)span.TotalHours, this.GetTimeSeparator(culture), span.Minutes, span.Seconds, this.Suffix);
                    }
                }

                // Minutes, Seconds e.g. "mm:ss"
                return string.Format("{0:D2}{1}{2:D2}{3}", (int)span.TotalMinutes, this.GetTimeSeparator(culture), span.Seconds, this.Suffix);
            }
            catch
            {
                return DependencyProperty.UnsetValue;
            }
        }

        /// <summary>
        /// Converts a string back into a C# Timespan.
        /// Not implmeneted
        /// </summary>
        /// <param name="value">Not implmeneted</param>
        /// <param name="targetTypes">Not implmeneted</param>
        /// <param name="parameter">Not implmeneted</param>
        /// <param name="culture">Not implmeneted</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion Public

        #region Private

        private string GetTimeSeparator(CultureInfo culture)
        {
            // A null culture falls back to the UI culture, whose DateTimeFormat supplies the
            // separator.
            culture = culture ?? CultureInfo.CurrentUICulture;
            try
            {
                return culture.DateTimeFormat.TimeSeparator;
            }
            catch
            {
                return ":";
            }
        }

        /// <summary>
        /// Appended after every format; a null Suffix adds nothing.
        /// </summary>
        public string Suffix
        {
            get;
            set;
        }
    }

    #endregion Private
}
