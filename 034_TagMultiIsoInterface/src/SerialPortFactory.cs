/*
 * Creates SerialPortWrapper instances with the given line settings, so code that depends on
 * ISerialPortFactory can receive a real port or a substitute.
 */
using System.IO.Ports;

namespace Tag.MultiIsoInterface
{
    public class SerialPortFactory : ISerialPortFactory
    {
        public ISerialPort Create(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            return new SerialPortWrapper(portName, baudRate, parity, dataBits, stopBits);
        }
    }
}
