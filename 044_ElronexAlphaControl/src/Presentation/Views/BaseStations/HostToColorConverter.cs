using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using Caliburn.Micro;
using Elronex.A2.Core.AlphaPersonalNetwork;

namespace Elronex.AlphaControl.Presentation.Views.BaseStations
{
    /// <summary>
    ///   Outputs a different color based on the webview container host. 
    /// </summary>
    public class HostToColorConverter : IValueConverter
    {
        /// <summary>
        ///   Gets the color returned if the node is the local node. 
        /// </summary>
        /// <value>The brush to use for the local node color.</value>
        public Brush LocalHostBrush { get; set; }

        /// <summary>
        ///   Gets the color returned if the node is not the local node. 
        /// </summary>
        /// <value>The brush to use for non-local nodes.</value>
        public Brush OtherBrush { get; set; }

        #region IValueConverter Members

        /// <summary>
        ///   Converts a supplied container host to a color. 
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any failure maps to OtherBrush instead of breaking the binding. This covers a value
            // that is not a string and a failing service lookup.
            try
            {
                // The network service is asked first; the loopback names are checked only when it
                // answers false.
                return IsLocalNode((string)value) || IsLocalhost((string)value) ? LocalHostBrush : OtherBrush;
            }
            catch
            {
                return OtherBrush;
            }
        }

        /// <summary>
        ///   Converts a color to a host. 
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The converted value.</returns>
        /// <remarks>
        ///   This method is not supported.
        /// </remarks>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: a brush cannot be mapped back to a host.
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        ///   Determines whether the specified value is the local node. 
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if the specified value is the local node; otherwise, <c>false</c>.
        /// </returns>
        private bool IsLocalNode(string value)
        {
            // Resolved through IoC on every call rather than injected, since XAML builds the
            // converter with its parameterless constructor.
            return IoC.Get<IAlphaPersonalNetworkService>().IsLocalNode(value);
        }

        /// <summary>
        /// Matches only these three literal names, ignoring case; null matches none of them.
        /// </summary>
        private bool IsLocalhost(string value)
        {
            return "localhost".Equals(value, StringComparison.OrdinalIgnoreCase) ||
                   "127.0.0.1".Equals(value, StringComparison.OrdinalIgnoreCase) ||
                   "loopback".Equals(value, StringComparison.OrdinalIgnoreCase);
        }
    }
}
