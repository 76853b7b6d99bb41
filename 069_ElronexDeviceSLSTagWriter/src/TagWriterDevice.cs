/*
 * Talks to the tag writer over a serial port set to 115200 baud, 8 data bits, no parity, one stop
 * bit and 5 second timeouts. Each command sends a byte array, waits a fixed 100 ms and then reads
 * one reply through the base class.
 */
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;
using Elronex.Device.Base;
using Elronex.Library.Extensions;

namespace Elronex.Device.SLS.TagWriter
{
    public class TagWriterDevice : SerialPortDeviceASCII, ITagWriterDevice
    {
        public TagWriterDevice(SerialPort serialPort)
            : base(serialPort)
        {
            serialPort.BaudRate = 115200;
            serialPort.DataBits = 8;
            serialPort.StopBits = System.IO.Ports.StopBits.One;
            serialPort.Parity = System.IO.Ports.Parity.None;
            serialPort.ReadTimeout = 5000;
            serialPort.WriteTimeout = 5000;
            serialPort.NewLine = "\r";
        }

        public bool GetVersion(byte MaxLen, out byte[] Version)
        {
            // Lengths outside 1 to 30 fail before anything is sent.
            if (!((int)MaxLen).IsInRange(1, 30))
                { Version = null; return false; }

            byte[] com = { 0x00, 0x04, MaxLen };

            Send(com);
            Thread.Sleep(100);

            Version = Receive();
            // A reply needs a zero first byte and a length byte; for example, {0, 4,
            // 'T','W','N','4'} yields the four bytes after that header.
            if (Version == null || Version.Length < 2 || Version[0] != 0) return false;

            Version = Version.Skip(2).Take(Version[1]).ToArray();
            return true;
        }

        public string GetVersionString(byte MaxLen)
        {
            byte[] bytes;
            // Any failure yields an empty string rather than null.
            if (!GetVersion(MaxLen, out bytes)) { return string.Empty; }
            return Encoding.ASCII.GetString(bytes, 0, bytes.Length);
        }

        public bool GPIOConfigure(byte GPIO)
        {
            byte[] com = { 0x04, 0x00, GPIO, 0x00, 0x00 };

            Send(com);
            Thread.Sleep(100);

            byte[] Result = Receive();
            if (Result == null || Result.Length == 0) return false;

            return Result[0] == 0x01;
        }
    }
}
