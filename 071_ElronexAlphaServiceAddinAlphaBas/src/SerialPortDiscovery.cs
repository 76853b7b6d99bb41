/*
 * Opens AlphaBase devices on the serial ports listed in the settings and announces them on a
 * service bus. Refresh parses each connection string and skips strings already held by an open
 * device. For the rest it builds a DiscoveredSerialPort, whose constructor opens a polling device
 * with LRR reset and sends Discovered. If a later Refresh finds the device closed, the entry sends
 * Disconnected and removes itself through a callback, so the string is opened again. Every access
 * to the shared entry list goes through a lock on the list itself.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using Elronex.AlphaService.Contracts;
using Elronex.AlphaService.Contracts.Attributes;
using Elronex.Device.AlphaBase;
using Elronex.Device.Base;
using Elronex.Device.Contracts;
using Elronex.Library;
using Elronex.Library.Settings;
using Elronex.ServiceBus;
using NLog;

namespace Elronex.AlphaService.Addin.AlphaBase
{
    /// <summary>
    /// Adds the device and the debug flag to the base state message. Only the Discovered message
    /// fills Device.
    /// </summary>
    public class SerialPortAlphaBaseDiscoveryStateChanged : AlphaBaseDiscoveryStateChanged
    {
        #region Properties
        public IDevice Device { get; set; }
        public bool IsDebug { get; set; }
        #endregion
    }

    [AddinExport]
    public class SerialPortDiscovery : IDiscovery
    {
        #region private fields
        /// <summary>
        /// Used for any field that a connection string leaves out.
        /// </summary>
        private readonly Parity DEFAULT_PARITY = Parity.None;
        private readonly int DEFAULT_BAUD_RATE = 9600;
        private readonly int DEFAULT_DATA_BITS = 8;
        private readonly StopBits DEFAULT_STOP_BITS = StopBits.One;

        /// <summary>
        /// Numbers the generated serial IDs from 1. A number is used up even when opening the port
        /// then fails.
        /// </summary>
        private int _serialGenerator = 1;

        private IServiceBus _serviceBus = new ServiceBus.ServiceBus(ServiceBusEndPointNames.AlphaBaseDiscovery + "SerialPort");
        /// <summary>
        /// Also serves as the lock object. The removal callback locks it again from inside Refresh,
        /// which works because Monitor locks are reentrant.
        /// </summary>
        private IDisposableList<DiscoveredSerialPort> _discoveredSerialPort = new DisposableList<DiscoveredSerialPort>();
        private static readonly Logger Logger = NLogManager.GetLogger(typeof(SerialPortDiscovery));
        #endregion

        #region IDiscovery functions
        /// <summary>
        /// Disposes the entries under the lock, then the bus, and nulls both so that a second call
        /// does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_discoveredSerialPort != null)
            {
                lock (_discoveredSerialPort)
                {
                    _discoveredSerialPort.Dispose();
                    _discoveredSerialPort = null;
                }
            }
            if (_serviceBus != null)
            {
                _serviceBus.Dispose();
                _serviceBus = null;
            }
        }

        public void Refresh()
        {
            // Settings are read on each call, so connection strings added since the last Refresh
            // are picked up.
            var settings = new SerialPortSettings();
            ServiceLocator.Instance.Resolve<ISettings>().Read(settings);

            // Declared outside the loop so the catch can log the values of the attempt that
            // failed.
            var serialPort = string.Empty;
            var baudRate = DEFAULT_BAUD_RATE;
            var parity = DEFAULT_PARITY;
            var databits = DEFAULT_DATA_BITS;
            var stopbits = DEFAULT_STOP_BITS;

            if (settings.Connections != null)
            {
                foreach (var connectionString in settings.Connections)
                {
                    try
                    {
                        lock (_discoveredSerialPort)
                        {
                            // An entry for this string whose device is still open is left alone.
                            // Reading IsActive on a closed one sends Disconnected and removes it,
                            // and the string is then opened again below. With duplicate entries
                            // only the first is checked.
                            if (_discoveredSerialPort.Any(itemSerialPort => itemSerialPort.ConnectionString == connectionString) &&
                                _discoveredSerialPort.Where(itemSerialPort => itemSerialPort.ConnectionString == connectionString).Select(x => x).First().IsActive)
                            {
                                continue;
                            }
                        }

                        // The format is port;baud;parity;databits;stopbits. Example:
                        // "COM3;19200;Even;7;Two" gives COM3 at 19200 baud, Parity.Even, 7 data
                        // bits and StopBits.Two, while "COM3" alone gives 9600, None, 8 and One.
                        var commands = connectionString.Split(';');
                        serialPort = commands.Length >= 1 ? commands[0] : string.Empty;
                        baudRate = DEFAULT_BAUD_RATE;
                        if (commands.Length > 1)
                        {
                            // A field that does not parse leaves TryParse's zero instead of the
                            // default. A baud rate of 0 then makes the SerialPort constructor
                            // throw into the catch below.
                            int.TryParse(commands[1], out baudRate);
                        }

                        parity = DEFAULT_PARITY;
                        if (commands.Length > 2)
                        {
                            Enum.TryParse(commands[2], out parity);
                        }

                        databits = DEFAULT_DATA_BITS;
                        if (commands.Length > 3)
                        {
                            int.TryParse(commands[3], out databits);
                        }

                        stopbits = DEFAULT_STOP_BITS;
                        if (commands.Length > 4)
                        {
                            Enum.TryParse(commands[4], out stopbits);
                        }

                        var port = new SerialPort(serialPort, baudRate, parity, databits, stopbits);
                        var serialGenerator = _serialGenerator++;
                        var serialId = "SerialPortAlphaBase_" + serialGenerator;


                        // Added only after the constructor succeeded, so a port that failed to
                        // open leaves no entry.
                        lock (_discoveredSerialPort)
                        {
                            _discoveredSerialPort.Add(
                                new DiscoveredSerialPort(port,
                                                         connectionString,
                                                         serialId,
                                                         connectionString.ToLower().Contains("debug"),
                                                         (debugger) =>
                                                         {
                                                             lock (_discoveredSerialPort)
                                                             {
                                                                 _discoveredSerialPort.Dispose(debugger);
                                                             }
                                                         }));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in parsing, opening or announcing is logged with the port
                        // settings, and the loop moves on to the next connection string.
                        Logger.Error("Serial port {0}, BaudRate={1}, Parity={2}, DataBits={3}, StopBits={4} / {5}", serialPort, baudRate, parity, databits, stopbits, ex.Message);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// One configured port. The constructor opens the device and announces it. IsActive, read
        /// by Refresh, announces the disconnect and triggers removal once the device is closed.
        /// </summary>
        class DiscoveredSerialPort : IDisposable
        {
            private readonly Action<DiscoveredSerialPort> _onDispose;
            /// <summary>
            /// The bus for this entry's own state messages, on the same endpoint name as the outer
            /// discovery.
            /// </summary>
            private IServiceBus _serviceBus = new ServiceBus.ServiceBus(ServiceBusEndPointNames.AlphaBaseDiscovery + "SerialPort");

            #region Properties
            private string SerialId { get; set; }
            private string Description { get; set; }
            public string ConnectionString { get; private set; }
            private IDevice Device { get; set; }
            private bool IsDebug { get; set; }
            #endregion

            #region Constructors
            public DiscoveredSerialPort(
                SerialPort serialPort, string connectionString, string serialId, bool isDebug, Action<DiscoveredSerialPort> onDispose)
            {
                _onDispose = onDispose;

                Description = AlphaBaseDevice.DescriptionAlphaBase;
                SerialId = serialId;
                ConnectionString = connectionString;
                IsDebug = isDebug;

                var serialPortSettings = new SerialPortSettings();
                ServiceLocator.Instance.Resolve<ISettings>().Read(serialPortSettings);
                var lrrReset = new LrrReset(serialPortSettings);
                this.Device = new SerialPortDeviceWithLrrReset(serialPort, lrrReset);
                // On an open failure, the bus and the device (if disposable) are released and the
                // exception is rethrown, so Refresh logs it and adds nothing.
                try
                {
                    this.Device.Open();
                }
                catch
                {
                    Dispose();
                    var disposableDevice = this.Device as IDisposable;
                    if (disposableDevice != null)
                    {
                        disposableDevice.Dispose();
                    }
                    throw;
                }

                // Sent only after a successful open, and the message carries the device to its
                // receivers.
                SendDiscovered(this.Device);
            }
            #endregion

            public bool IsActive
            {
                get
                {
                    // A getter with side effects: each read on a closed device sends Disconnected
                    // and calls the removal callback.
                    if (this.Device == null)
                    {
                        return false;
                    }
                    else if (!this.Device.IsOpen)
                    {
                        OnDisconnected(this, new EventArgs());
                        return false;
                    }

                    return true;
                }
            }

            /// <summary>
            /// Releases the bus and nulls it, so a second call does nothing.
            /// </summary>
            public void Dispose()
            {
                if (_serviceBus != null)
                {
                    _serviceBus.Dispose();
                    _serviceBus = null;
                }
            }

            #region Event handlers
            /// <summary>
            /// Disconnected carries no Device. The callback runs after the send, so the message
            /// goes out before the entry is removed.
            /// </summary>
            private void OnDisconnected(object sender, EventArgs args)
            {
                var state = new SerialPortAlphaBaseDiscoveryStateChanged
                {
                    DeviceState = DiscoveryState.Disconnected,
                    SerialId = SerialId,
                    Description = Description,
                    IsDebug = IsDebug
                };

                _serviceBus.Send(state);

                _onDispose(this);
            }

            private void SendDiscovered(IDevice device)
            {
                var state = new SerialPortAlphaBaseDiscoveryStateChanged
                {
                    DeviceState = DiscoveryState.Discovered,
                    SerialId = SerialId,
                    Description = Description,
                    IsDebug = IsDebug,
                    Device = device
                };

                _serviceBus.Send(state);
            }
            #endregion
        }
    }

    /// <summary>
    /// The Telemetry.AlphaBase.SerialPort settings section. It holds the connection strings, plus
    /// the no-data timeout and the restart delay that LrrReset uses, 10000 and 1000 ms by default.
    /// </summary>
    [Library.Settings.Setting(Name = "Telemetry.AlphaBase.SerialPort")]
    class SerialPortSettings
    {
        #region Public properties
        [Library.Settings.Setting]
        public System.Collections.Generic.IList<string> Connections { get; set; }

        [Library.Settings.Setting(DefaultValue = 10000)]
        public int TimeoutInMilliseconds { get; set; }

        [Library.Settings.Setting(DefaultValue = 1000)]
        public int RestartTimeoutInMilliseconds { get; set; }
        #endregion

        #region Constructors
        public SerialPortSettings()
        {
            Connections = new List<string>();
        }
        #endregion
    }
}
