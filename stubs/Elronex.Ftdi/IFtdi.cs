// Stand-in: replaces the interface of the FTDI D2XX driver wrapper "Elronex.Ftdi" (members the callers use).
using System;

namespace Elronex.Ftdi
{
    public interface IFtdi : IDisposable
    {
        bool IsOpen { get; }
        IntPtr Handle { get; }

        FTDI.FT_STATUS GetDeviceList(FTDI.FT_DEVICE_INFO_NODE[] devicelist);
        FTDI.FT_STATUS OpenBySerialNumber(string serialnumber);
        FTDI.FT_STATUS Close();
        FTDI.FT_STATUS SetBaudRate(uint baudRate);
        FTDI.FT_STATUS SetTimeouts(uint readTimeout, uint writeTimeout);
        FTDI.FT_STATUS GetRxBytesAvailable(ref uint rxQueue);
        FTDI.FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead);
        FTDI.FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten);
    }
}
