using System;
using System.Linq;
using System.Threading;
using Elronex.Logging;
using Elronex.NetworkProtocols;

namespace I2CBus
{
    public class AaI2CPort
    {
        public const int BUFFER_SIZE = 32767;	// Size in bytes of read buffer
        public const int INITIAL_TIMEOUT = 5000;// Initial read timeout in ms.
        public const int INTERVAL_TIMEOUT = 500;// Subsequent read timeout in ms.
        
        
        /// <summary>
        /// Separate from BUFFER_SIZE above; neither limits WriteRead, whose read size comes from
        /// its caller.
        /// </summary>
        public const int BufferSize = 2048;     // i2c data buffer size
        public const int I2CBitrate = 400;      // Bitrate in kHz

        private readonly int portNumber;                // Port number of detected Aardvark device
        private AaI2cInterface theInterface;
        readonly ushort slaveAddress;

        /// <summary>
        /// Stores the port, slave address and logger for the Aardvark device
        /// </summary>
        /// <param name="portNumber">I2C Port Uses</param>
        /// <param name="slaveAddress">Slave Address For Aardvark</param>
        public AaI2CPort(int portNumber, UInt16 slaveAddress, ILogger logger)
        {
            this.portNumber = portNumber;
            this.slaveAddress = slaveAddress;
            this.logger = logger;
            readThread = null;
            reading = false;
            theInterface = null;
        }


        private readonly ILogger logger;
        private bool reading;           // Is read thread running
        readonly Thread readThread;  // Read thread
        /// <summary>
        /// Dispatch on this event for outbound data.  Any listeners (interested external entities) can then
        /// handle how to display or send the received data. This could be an external application
        /// that needs the data. 
        /// </summary>
        public event EventHandler<BinaryDataReceivedEventArgs> DataReceived;

        /// <summary>
        /// If port is opened or not
        /// </summary>
        public bool IsOpen
        {
            // Open means a handle has been obtained; Close clears it again.
            get { return theInterface != null; }
        }

        /// <summary>
        /// Opens the Aardvark device on the configured port
        /// </summary>
        public void Open()
        {
            // The returned value is a handle on success or a negative status code on failure; it
            // is kept inside AaI2cInterface for every later call.
            var handle = AardvarkApi.aa_open(portNumber);

            //if 0 then connection failed, if <0 there was a fault of some sort
            if (handle <= 0) throw new ApplicationException(string.Format("Error: {0} Unable to open Aardvark device on port {1}", AardvarkApi.aa_status_string(handle), portNumber));

            // Ensure that the I2C subsystem is enabled
            AardvarkApi.aa_configure(handle, AardvarkConfig.AA_CONFIG_SPI_I2C);

            //Enable I2C Pull-ups
            AardvarkApi.aa_i2c_pullup(handle, AardvarkI2cPullup.AA_I2C_PULLUP_BOTH);

            //Sets the target power pins on the Aardvark (If needed!)
            AardvarkApi.aa_target_power(handle, AardvarkTargetPower.AA_TARGET_POWER_BOTH);

            // Set the bitrate
            var bitrate = AardvarkApi.aa_i2c_bitrate(handle, I2CBitrate);
            Console.WriteLine("Bitrate set to {0} kHz", bitrate);

            // Create connection
            theInterface = new AaI2cInterface(handle, slaveAddress);
        }

        /// <summary>
        /// Pass the incoming (received) message from an external
        /// device to be processed.
        /// </summary>
        /// <param name="e"></param>
        public void InvokeDataReceived(BinaryDataReceivedEventArgs e)
        {
            // Copying the delegate first keeps a listener that unsubscribes between the null check
            // and the call from causing a NullReferenceException.
            EventHandler<BinaryDataReceivedEventArgs> onDataReceived = DataReceived;
            if (onDataReceived != null)
                onDataReceived(this, e);
        }

        /// <summary>
        /// Writes the given data and reads the reply, retrying up to five times
        /// </summary>
        public void WriteRead(ushort outDataLength, byte[] outDataBuffer, ushort inDataLength)
        {
            bool open = IsOpen;

            if (!open)
                throw new ApplicationException("I2CBus Port is not open!");

            ushort wBytesWritten = 0;
            // Allocated once per call with inDataLength bytes; zero means a write-only transfer
            // that never raises DataReceived.
            var data_in = new byte[inDataLength];
            ushort rBytesRead = 0;

            var count = 0;
            while (true)
            {
                // One combined write-then-read transfer; the buffer is reused across retries, and
                // bytes from a failed attempt may remain in it.
                var status = AardvarkApi.aa_i2c_write_read(theInterface.Handle, theInterface.SlaveAddress, AardvarkI2cFlags.AA_I2C_NO_FLAGS,
                    outDataLength, outDataBuffer, ref wBytesWritten,
                    inDataLength, data_in, ref rBytesRead);

                var result = status == 0;
                if (result)
                {
                    logger.WriteLine(LoggingLevel.Trace, "Out Data Length: {0}", outDataLength);
                    logger.WriteLine(LoggingLevel.Trace, "Number of Bytes Written: {0}", wBytesWritten);
                    logger.WriteLine(LoggingLevel.Trace, "In Data Length: {0}", inDataLength);
                    logger.WriteLine(LoggingLevel.Trace, "Number of Bytes Read: {0}", rBytesRead);
                    break;
                }
                logger.WriteLine(LoggingLevel.Trace, "Status Code: {0}", status);


                Thread.Sleep(50);
                count++;

                // Five attempts total with 50 ms between them, so a dead slave costs about 250 ms
                // before giving up. Exhausting retries throws nothing; the caller only sees that
                // no event fired.
                if (count >= 5)
                    break;
            }

            // The event carries the whole inDataLength buffer, not just rBytesRead bytes, so a
            // short read leaves trailing zeros the listener must ignore.
            if (rBytesRead > 0)
            {
                InvokeDataReceived(new BinaryDataReceivedEventArgs(data_in));
            }
        }


        /// <summary>
        /// Closes Interface And Stops Reading
        /// </summary>
        /// <param name="iAai2CInterface">Interface of Which To Close</param>
        public void Close(AaI2cInterface iAai2CInterface)
        {
            // Closes the handle held by this port and clears the internal interface, so IsOpen
            // reports false afterwards.
            if (theInterface != null)
                AardvarkApi.aa_close(theInterface.Handle);
            theInterface = null;
            if (readThread != null)
                readThread.Abort();
            reading = false;
        }
    }

    /// <summary>
    /// Pairs the device handle with the slave address each transfer is sent to.
    /// </summary>
    public class AaI2cInterface
    {
        /// <summary>
        /// Handle For Aardvark Device
        /// </summary>
        public int Handle { get; private set; }

        /// <summary>
        /// Slave Address For Aardvark
        /// </summary>
        public UInt16 SlaveAddress { get; private set; }

        /// <summary>
        /// Sets Slave Address and Handle
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="slaveAddress"></param>
        public AaI2cInterface(int handle, UInt16 slaveAddress)
        {
            Handle = handle;
            SlaveAddress = slaveAddress;
        }
    }
}
