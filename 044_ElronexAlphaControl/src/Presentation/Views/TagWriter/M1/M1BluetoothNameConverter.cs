using System;
using System.Globalization;
using System.Windows.Data;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1
{
    /// <summary>
    /// Shows the Bluetooth name of an M1 device: a device in its updater mode names itself "Updater…", which is
    /// shown under its M1 name, as the M1 Bluetooth search lists it.
    /// </summary>
    public class M1BluetoothNameConverter : IValueConverter
    {
        private const string M1DeviceName = "M1";
        private const string M1DeviceNameUpdater = "Updater";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var name = value as string;
            return name != null && name.StartsWith(M1DeviceNameUpdater, StringComparison.Ordinal)
                ? M1DeviceName + name.Substring(M1DeviceNameUpdater.Length)
                : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
