/*
 * One-way WPF converter that maps a host string to LocalHostBrush when it names the local network
 * node, a loopback name or a G1 Bluetooth device, and to OtherBrush in every other case.
 */
using Elronex.A2.Core.AlphaPersonalNetwork;
using Elronex.Library;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter
{
    public class HostToColorConverter : IValueConverter
    {
        public Brush LocalHostBrush { get; set; }

        public Brush OtherBrush { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                // The checks stop at the first match, so the network service is consulted first,
                // and a value that is not a string fails the cast.
                return this.IsLocalNode((string)value) || this.IsLocalhost((string)value) || this.IsG1Bluetooth((string)value) ? this.LocalHostBrush : this.OtherBrush;
            }
            catch
            {
                // Any exception, whether from the cast or from resolving or calling the service,
                // falls back to OtherBrush.
                return this.OtherBrush;
            }
        }

        public object ConvertBack(
          object value,
          Type targetType,
          object parameter,
          CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private bool IsLocalNode(string value) => ServiceLocator.Instance.Resolve<IAlphaPersonalNetworkService>().IsLocalNode(value);

        /// <summary>
        /// The comparisons ignore case, so "LOCALHOST" matches, and a null value matches none of
        /// them.
        /// </summary>
        private bool IsLocalhost(string value) => "localhost".Equals(value, StringComparison.OrdinalIgnoreCase) || "127.0.0.1".Equals(value, StringComparison.OrdinalIgnoreCase) || "loopback".Equals(value, StringComparison.OrdinalIgnoreCase);

        private bool IsG1Bluetooth(string value) => value != null && value.Contains("alphaService.Device.g1Bluetooth");
    }
}
