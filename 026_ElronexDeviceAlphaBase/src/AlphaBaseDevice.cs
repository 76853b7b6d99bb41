/*
 * Configures the FTDI serial link for the telemetry base at 38400 baud with read and write
 * timeouts of 100, and exposes the description string that Discovery matches devices against.
 */
using Elronex.Device.Ftdi;
using Elronex.Ftdi;

namespace Elronex.Device.AlphaBase
{
  public class AlphaBaseDevice : FtdiDevice
  {
    #region Properties

    public static string DescriptionAlphaBase
    {
      get
      {
        return "Telemetry Transceiver Box";
      }
    }

    #endregion

    #region Construction

    public AlphaBaseDevice(IFtdi ftdi, 
                           string usbSerialNo, 
                           int index) : base(ftdi, usbSerialNo, index)
    {
      BaudRate = 38400;
      ReadTimeout = 100;
      WriteTimeout = 100;
    }

    #endregion
    
  }
}
