/*
 * Picks an image for a tag writer from its description string by using the base class lookup. An
 * AlphaTagWriter gets AlphaControlDevice, a FirehawkM7 gets FirehawkDevice, and an Unknown device
 * gets null. The two images are set as properties where the converter is declared.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Elronex.AlphaControl.Presentation.Converters
{
    public class TagWriterDescriptionToImageConverter : TagWriterDescriptionConverterBase, IValueConverter
    {
        public ImageSource AlphaControlDevice { get; set; }

        public ImageSource FirehawkDevice { get; set; }

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            // The value must be a string or null for the cast to succeed.
            switch ( GetTypeByDescription( ( string )value ) )
            {
                case TagWriterDeviceType.AlphaTagWriter:
                    return AlphaControlDevice;

                case TagWriterDeviceType.FirehawkM7:
                    return FirehawkDevice;
            }
            return null;
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            throw new NotImplementedException( );
        }
    }
}
