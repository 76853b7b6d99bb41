/*
 * Shared helper for the tag writer converters. It matches a device description with Equals against
 * the two description constants on AlphaTagWriterDevice and maps anything unmatched to Unknown.
 */
using Elronex.AlphaControl.Infrastructure.AlphaService.TagWriter;

namespace Elronex.AlphaControl.Presentation.Converters
{
    public class TagWriterDescriptionConverterBase
    {
        protected TagWriterDeviceType GetTypeByDescription( string description )
        {
            if ( AlphaTagWriterDevice.AlphaControlDeviceDescription.Equals( description ) )
                return TagWriterDeviceType.AlphaTagWriter;

            if ( AlphaTagWriterDevice.FirehawkDeviceDescription.Equals( description ) )
                return TagWriterDeviceType.FirehawkM7;

            return TagWriterDeviceType.Unknown;
        }
    }
}
