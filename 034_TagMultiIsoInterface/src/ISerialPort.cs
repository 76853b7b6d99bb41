/*
 * Abstractions over a System.IO.Ports serial port and its factory, covering settings, opening and
 * closing, and line-based reads and writes. Code can therefore be given a port implementation
 * other than SerialPort.
 */
using System.IO.Ports;

namespace Tag.MultiIsoInterface
{
    public interface ISerialPort
    {
        string PortName { get; set; }

        int BaudRate { get; set; }

        Parity Parity { get; set; }

        int DataBits { get; set; }

        StopBits StopBits { get; set; }

        int ReadTimeout { get; set; }

        int WriteTimeout { get; set; }

        string NewLine { get; set; }

        Handshake Handshake { get; set; }

        bool IsOpen { get; }

        void Open();
        
        void Close();
        void WriteLine(string message);
        string ReadLine();
    }

    public interface ISerialPortFactory
    {
        /// <summary>
        /// The factory takes only the name, speed and framing settings; timeouts, newline and
        /// handshake are set afterwards through the port's properties.
        /// </summary>
        ISerialPort Create(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits);
    }
}
