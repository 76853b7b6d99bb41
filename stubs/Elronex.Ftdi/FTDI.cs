// Stand-in: replaces the FTDI D2XX driver wrapper class "Elronex.Ftdi.FTDI". There is no D2XX driver and no FTDI
// device on this machine, so it reports what the machine has: an empty device list; opening any serial number fails
// with FT_DEVICE_NOT_FOUND, and nothing can be read or written.
using System;

namespace Elronex.Ftdi
{
    /// <summary>
    /// IsOpen starts false, and only OpenBySerialNumber sets it, always to false. So Close and the
    /// settings, read and write calls all return FT_INVALID_HANDLE, with zero counts. GetDeviceList
    /// clears every slot of the array it is given.
    /// </summary>
    public class FTDI : IFtdi
    {
        public enum FT_STATUS
        {
            FT_OK = 0,
            FT_INVALID_HANDLE,
            FT_DEVICE_NOT_FOUND,
            FT_DEVICE_NOT_OPENED,
            FT_IO_ERROR,
            FT_INSUFFICIENT_RESOURCES,
            FT_INVALID_PARAMETER,
            FT_INVALID_BAUD_RATE,
            FT_DEVICE_NOT_OPENED_FOR_ERASE,
            FT_DEVICE_NOT_OPENED_FOR_WRITE,
            FT_FAILED_TO_WRITE_DEVICE,
            FT_EEPROM_READ_FAILED,
            FT_EEPROM_WRITE_FAILED,
            FT_EEPROM_ERASE_FAILED,
            FT_EEPROM_NOT_PRESENT,
            FT_EEPROM_NOT_PROGRAMMED,
            FT_INVALID_ARGS,
            FT_OTHER_ERROR
        }

        public class FT_EXCEPTION : Exception
        {
            public FT_EXCEPTION(string message) : base(message)
            {
            }
        }

        public class FT_DEVICE_INFO_NODE
        {
            public uint Flags;
            public uint LocId;
            public string SerialNumber;
            public string Description;
            public IntPtr ftHandle;
            public int Index;
        }

        public bool IsOpen { get; private set; }

        public IntPtr Handle { get; private set; }

        public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
        {
            if (devicelist == null)
                return FT_STATUS.FT_INVALID_ARGS;
            Array.Clear(devicelist, 0, devicelist.Length);
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS OpenBySerialNumber(string serialnumber)
        {
            IsOpen = false;
            Handle = IntPtr.Zero;
            return FT_STATUS.FT_DEVICE_NOT_FOUND;
        }

        public FT_STATUS Close()
        {
            if (!IsOpen)
                return FT_STATUS.FT_INVALID_HANDLE;
            IsOpen = false;
            Handle = IntPtr.Zero;
            return FT_STATUS.FT_OK;
        }

        public FT_STATUS SetBaudRate(uint baudRate)
        {
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_INVALID_HANDLE;
        }

        public FT_STATUS SetTimeouts(uint readTimeout, uint writeTimeout)
        {
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_INVALID_HANDLE;
        }

        public FT_STATUS GetRxBytesAvailable(ref uint rxQueue)
        {
            rxQueue = 0;
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_INVALID_HANDLE;
        }

        public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
        {
            numBytesRead = 0;
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_INVALID_HANDLE;
        }

        public FT_STATUS Write(byte[] dataBuffer, int numBytesToWrite, ref uint numBytesWritten)
        {
            numBytesWritten = 0;
            return IsOpen ? FT_STATUS.FT_OK : FT_STATUS.FT_INVALID_HANDLE;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
