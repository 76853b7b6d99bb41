/*
 * Forwards every ISerialPort member straight to one System.IO.Ports.SerialPort created in the
 * constructor. It adds no buffering, state or error handling of its own.
 */
using System.IO.Ports;

namespace Tag.MultiIsoInterface
{
    /// <summary>
    /// Wrapper class to encapsulate access to the <see cref="SerialPort" /> instance.
    /// Enables mocking a serial port for testing.
    /// </summary>
    public class SerialPortWrapper : ISerialPort
    {
        /// <summary>
        /// Created once per wrapper and never replaced; every member below reads or writes this one
        /// port.
        /// </summary>
        private SerialPort _serialPort;

        /// <summary>
        /// Leaves the port with SerialPort's default settings, so PortName and the line settings
        /// must be set before Open.
        /// </summary>
        public SerialPortWrapper()
        {
            _serialPort = new SerialPort();
        }

        /// <summary>
        /// Configures the line but does not open it; Open must be called before ReadLine or
        /// WriteLine.
        /// </summary>
        public SerialPortWrapper(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            _serialPort = new SerialPort(portName, baudRate, parity, dataBits, stopBits);
        }

        public string PortName
        {
            get { return _serialPort.PortName; }
            set { _serialPort.PortName = value; }
        }

        public int BaudRate
        {
            get { return _serialPort.BaudRate; }
            set { _serialPort.BaudRate = value; }
        }

        public Parity Parity
        {
            get { return _serialPort.Parity; }
            set { _serialPort.Parity = value; }
        }

        public int DataBits
        {
            get { return _serialPort.DataBits; }
            set { _serialPort.DataBits = value; }
        }

        public StopBits StopBits
        {
            get { return _serialPort.StopBits; }
            set { _serialPort.StopBits = value; }
        }

        /// <summary>
        /// In milliseconds; ReadLine gives up with a TimeoutException once this much time passes
        /// without a full line.
        /// </summary>
        public int ReadTimeout
        {
            get { return _serialPort.ReadTimeout; }
            set { _serialPort.ReadTimeout = value; }
        }

        public int WriteTimeout
        {
            get { return _serialPort.WriteTimeout; }
            set { _serialPort.WriteTimeout = value; }
        }

        /// <summary>
        /// The terminator that WriteLine appends to every message and that ReadLine waits for.
        /// </summary>
        public string NewLine
        {
            get { return _serialPort.NewLine; }
            set { _serialPort.NewLine = value; }
        }

        public Handshake Handshake
        {
            get { return _serialPort.Handshake; }
            set { _serialPort.Handshake = value; }
        }

        public bool IsOpen
        {
            get { return _serialPort.IsOpen; }
        }

        public void Close()
        {
            _serialPort.Close();
        }

        public void Open()
        {
            _serialPort.Open();
        }

        /// <summary>
        /// Blocks until NewLine arrives or ReadTimeout expires; the returned text does not include
        /// the terminator.
        /// </summary>
        public string ReadLine()
        {
            return _serialPort.ReadLine();
        }

        public void WriteLine(string message)
        {
            _serialPort.WriteLine(message);
        }
    }
}
