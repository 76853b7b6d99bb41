using System;
using Elronex.Device.Contracts;
using Elronex.Ftdi;
using Elronex.Library.Extensions;

namespace Elronex.Device.Ftdi
{
    /// <summary>
    /// Generic device that implements standard ftdi device contract <see cref="IDevice" /> to send and receive data
    /// </summary>
    public class FtdiDevice : IDevice
    {
        private static readonly NLog.Logger Logger = Library.NLogManager.GetLogger(typeof(FtdiDevice));

        private IFtdi _ftdi;

        /// <summary>
        /// Constructor for ftdi device <see cref="FtdiDevice"></see>
        /// </summary>
        /// <param name="ftdi">ftdi</param>
        /// <param name="usbSerialNo">serial number</param>
        /// <param name="index">index (will be assigned by FTDI internally)</param>
        /// <exception cref="ArgumentNullException">If provided ftdi access is null</exception>
        public FtdiDevice(IFtdi ftdi, string usbSerialNo, int index)
        {
            if (ftdi == null)
            {
                throw new ArgumentNullException("Access to FTDI not set");
            }

            _ftdi = ftdi;
            SerialNumber = usbSerialNo;
            Index = index;
            // The handle stays zero until OpenByCredentials copies it from the driver.
            Handle = IntPtr.Zero;
        }

        /// <summary>
        /// Finalizer
        /// </summary>
        ~FtdiDevice()
        {
            // The finalizer routes through Dispose so an open connection is closed even if Dispose
            // was never called explicitly.
            Dispose();
        }

        /// <summary>
        /// FTDI serial number (read from a usb-port)
        /// </summary>
        public string SerialNumber { get; protected set; }

        /// <summary>
        /// Device index (will be assigned by FTDI internally)
        /// </summary>
        public int Index { get; protected set; }

        /// <summary>
        /// Pointer on ftdi device - used for dll-internal further processing.
        /// Will be assigned by FTDI internally during the process of opening the connection
        /// </summary>
        public IntPtr Handle { get; protected set; }

        /// <summary>
        /// Get the status on the connection
        /// </summary>
        public virtual bool IsOpen => _ftdi.IsOpen;

        /// <summary>
        /// Get the status if data (readable) is available
        /// </summary>
        public virtual bool IsDataAvailable
        {
            get
            {
                if (!IsOpen)
                {
                    return false;
                }

                uint bytesAvaliable = 0;
                // The driver status is ignored here; on failure the count stays 0 and the property
                // reports no data.
                _ftdi.GetRxBytesAvailable(ref bytesAvaliable);
                return (bytesAvaliable != 0);
            }
        }

        /// <summary>
        /// Get or set the baud rate for data transmission or reception
        /// </summary>
        public uint BaudRate { get; set; }

        /// <summary>
        /// Get or set the time [in ms] after read command terminates and returns
        /// </summary>
        public uint ReadTimeout { get; set; }

        /// <summary>
        /// Get or set the time [in ms] after write command terminates and returns
        /// </summary>
        public uint WriteTimeout { get; set; }

        /// <summary>
        /// Clean up on garbage collection
        /// </summary>
        public void Dispose()
        {
            if (_ftdi != null)
            {
                // Close is only attempted while the connection is open, so disposing a
                // never-opened device does not touch the driver.
                if (IsOpen)
                {
                    Close();
                }

                // Clearing the reference makes repeated Dispose calls no-ops; after this, members
                // that read IsOpen dereference a null field.
                _ftdi = null;
            }
        }

        /// <summary>
        /// Open connection to ftdi-device
        /// </summary>
        /// <exception cref="Exception"></exception>
        public virtual void Open()
        {
            // Open is idempotent: an already open connection is neither reopened nor reconfigured,
            // so BaudRate and timeout changes take effect only on the next open after Close.
            if (IsOpen)
            {
                return;
            }

            Logger.Info("Opening device {0}, {1}", SerialNumber, Index);
            try
            {
                // Order matters: baud rate and timeouts can only be applied once the handle is
                // open. If either step throws, the device stays open and IsOpen reports true, so a
                // later Open call returns early without retrying the configuration.
                OpenByCredentials();
                SetBaudRate();
                SetTimeouts();
                Logger.Debug("Device opened successfully {0}, {1}", SerialNumber, Index);
            }
            catch (Exception ex)
            {
                Logger.FatalException($"Opening device failed {SerialNumber}, {Index}", ex);
                // Rethrow keeps the original exception and stack after logging, so callers see the
                // driver error rather than a wrapped one.
                throw;
            }
        }

        /// <summary>
        /// Close connection to ftdi-device
        /// </summary>
        public virtual void Close()
        {
            if (IsOpen)
            {
                _ftdi.Close();
            }
        }

        /// <summary>
        /// Send data to ftdi device
        /// </summary>
        /// <param name="bytes">data (bytes-array)</param>
        /// <exception cref="FTDI.FT_EXCEPTION">General (driver) error or access</exception>
        public virtual void Send(byte[] bytes)
        {
            if (!IsOpen)
            {
                var message = $"Failed writing bytes (serial number:{SerialNumber}, {Index}). Device not open.";
                Logger.Error(message);
                throw new Exception(message);
            }

            // Null or empty input is a no-op, but only after the open check, so sending nothing to
            // a closed device still throws.
            if (bytes == null || bytes.Length == 0)
            {
                return;
            }

            // The message is built lazily, so the hex conversion only runs when trace logging is
            // enabled.
            Logger.Trace(() => $"Device {SerialNumber} sending data: {bytes.ToHex()}");

            uint bytesWritten = 0; // Bytes written
            var ftStatus = _ftdi.Write(bytes, bytes.Length, ref bytesWritten);
            if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                var message = $"Failed writing bytes (serial number:{SerialNumber}). Error code: {ftStatus}";
                Logger.Error(message);
                throw new FTDI.FT_EXCEPTION(message);
            }

            // An OK status with fewer bytes written (e.g. the write timeout expired) is treated as
            // a failure; partial writes are never reported as success.
            if (bytes.Length != bytesWritten)
            {
                var message =
                    $"Failed writing bytes (serial number:{SerialNumber}). Bytes written: {bytesWritten} / Bytes available: {bytes.Length}";
                Logger.Error(message);
                throw new FTDI.FT_EXCEPTION(message);
            }
        }

        /// <summary>
        /// Receive data from ftdi-device if some data available
        /// </summary>
        /// <returns>Byte-array (data) or <c>null</c> if no data available</returns>
        /// <exception cref="FTDI.FT_EXCEPTION">General (driver) error or access</exception>
        public virtual byte[] Receive()
        {
            if (!IsOpen)
            {
                return null;
            }

            uint bytesAvail = 0;
            _ftdi.GetRxBytesAvailable(ref bytesAvail);
            if (bytesAvail == 0)
            {
                return null;
            }

            // The buffer is sized from the count reported just before, so a single read drains
            // what was queued at that moment; bytes arriving afterwards wait for the next call.
            var receivedBytes = new byte[bytesAvail];
            uint bytesRead = 0;
            var ftStatus = _ftdi.Read(receivedBytes, (uint)receivedBytes.Length, ref bytesRead);
            if (ftStatus == FTDI.FT_STATUS.FT_OK && bytesRead > 0)
            {
                Logger.Trace(() => $"Device {SerialNumber} received data: {receivedBytes.ToHex()}");
            }
            else if (ftStatus != FTDI.FT_STATUS.FT_OK)
            {
                var message = $"Failed reading bytes (serial number:{SerialNumber}). Error code: {ftStatus}";
                Logger.Error(message);
                throw new FTDI.FT_EXCEPTION(message);
            }

            // A successful read of zero bytes (e.g. the read timeout expired) yields null rather
            // than an empty array, so callers only need to test for null.
            return bytesRead != 0 ? receivedBytes : null;
        }

        //--------------------------------------------------------------------------------------------------------------
        // PRIVATE FUNCTIONS
        //--------------------------------------------------------------------------------------------------------------
        private void OpenByCredentials()
        {
            var status = _ftdi.OpenBySerialNumber(SerialNumber);
            // The handle is stored before the status check, so Handle reflects whatever the driver
            // assigned even when opening failed and the exception below is thrown.
            Handle = _ftdi.Handle; // Store the "internal driver address"
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                var message = $"Failed opening usb device (serial number:{SerialNumber}). Error code: {status}";
                Logger.Error(message);
                throw new FTDI.FT_EXCEPTION(message);
            }
        }

        private void SetBaudRate()
        {
            // A baud rate of 0 means "not configured": the driver's current rate is left in place
            // instead of being overwritten.
            if (BaudRate == 0)
            {
                return;
            }

            Logger.Info("Setting baud rate {0} for device {1}", BaudRate, SerialNumber);
            var status = _ftdi.SetBaudRate(BaudRate);
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                var message =
                    $"Failed setting baud rate (serial number:{SerialNumber}; baud rate:{BaudRate}). Error code: {status}";
                Logger.Error(message);
                throw new FTDI.FT_EXCEPTION(message);
            }
        }

        private void SetTimeouts()
        {
            Logger.Info("Setting timeouts (read timeout:{0}; write timeout:{1}) for device {2}", ReadTimeout, WriteTimeout,
                SerialNumber);
            // Timeouts are always applied, including 0 values, unlike the baud rate, which is
            // skipped when 0.
            var status = _ftdi.SetTimeouts(ReadTimeout, WriteTimeout);
            if (status != FTDI.FT_STATUS.FT_OK)
            {
                var message = $"Failed setting timeouts (serial number:{SerialNumber}; read timeout:{ReadTimeout}; write timeout:{WriteTimeout}). Error code: {status}";
                Logger.Error(message);
                throw new FTDI.FT_EXCEPTION(message);
            }
        }
    }
}
