/*
 * FTDI device for both tag writer models, which Discovery matches by these descriptions. It is
 * configured for 9600 baud with read and write timeouts of 100.
 */
using Elronex.Ftdi;

namespace Elronex.Device.TagWriter
{
	public class TagWriterDevice : Device.Ftdi.FtdiDevice
	{
		public static string DescriptionAlphaTag => "alphaScout(R) Tag Writer / Reader";

		public static string DescriptionFirehawkM7 => "ICM(R) Tx Reader / ID Tag Writer";

		public TagWriterDevice( IFtdi ftdi, string usbSerialNo, int index ) : base( ftdi, usbSerialNo, index )
		{
			BaudRate = 9600;
			ReadTimeout = 100;
			WriteTimeout = 100;
		}
	}
}
