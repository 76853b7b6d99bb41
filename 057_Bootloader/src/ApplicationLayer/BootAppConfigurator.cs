using System;
using System.Collections.Generic;
using System.IO;

using Bootloader;
using Bootloader.Translator;
using Bootloader.WireTypes;
using ISP;
using Elronex.Bus.Can;
using Elronex.IrDA;
using Elronex.Logging;
using Elronex.MessageHandling;
using Elronex.NetworkProtocols;
using NetworkFrames;

using ApplicationLayer;
using ispbase.ApplicationLayer;

using SRecordEncrypter;

namespace ApplicationLayer
{
    /// <summary>
    /// Builds boot sessions from manifest records. A single-device session picks its link from the
    /// manifest's communication mode; a multi-device session is only built when every record uses
    /// the Bluetooth client mode.
    /// </summary>
    public class BootAppConfigurator
    {
        /// <summary>
        ///     Creates a MultipleBootApp using connection parameters from a manifest file.
        /// </summary>
        /// <param name="firmwares">Firmware srec paths and their manifest records.</param>
        /// <param name="optionalComPort">
        ///     A string containing a specific port name which will be used for communication.</param>
        /// <param name="connectionRetries">Number of times to retry connection to firmware.</param>
        /// <param name="timeout">Timeout in milliseconds used in communication.</param>
        /// <param name="wakeTimeout">Timeout in milliseconds used in connection process.</param>
        /// <param name="retryLimit">Number of times to retry a message if a wrong message is received.</param>
        /// <param name="bluetoothAddress">Address of bluetooth device.</param>
        /// <param name="logger">Logger to use during boot process.</param>
        /// <param name="queryCompleted">Called with the query result when the query has finished.</param>
        /// <returns>An instance of MultiBootApp.</returns>
        public MultipleBootApp BuildMultipleQueryNoEndApp(Dictionary<string, ManifestRecord> firmwares,
            string optionalComPort, int connectionRetries, int timeout,
            int wakeTimeout, int retryLimit, ulong bluetoothAddress, ILogger logger, Action<bool> queryCompleted)
        {
            // Throws unless every record is a Bluetooth client, so the cast below only ever sees
            // the Bluetooth multi-device type. Connection settings such as the pairing key come
            // from the first record only.
            var settings = ConfigureMultipleProfile(new List<ManifestRecord>(firmwares.Values), optionalComPort,
                connectionRetries, timeout, wakeTimeout, bluetoothAddress, logger);

            // ConfigureMultipleProfile only returns this type, so the cast result is not null on
            // the path that reaches here.
            MulitpleBluetoothBootApp app = settings as MulitpleBluetoothBootApp;
            // Set before the templates and before any StartBootProc call so that the forwarder
            // sees it when the query ends.
            app.QueryCompleted = queryCompleted;
            // The boot target profile information is stored in the record itself since bluetooth is a broadcast mode.
            var updates = ConfigureMultipleUpdates(firmwares);

            List<Tuple<Update, ProtocolTemplate>> protocols = new List<Tuple<Update, ProtocolTemplate>>();
            foreach (var u in updates)
            {
                // A query-only template with no end operation, unlike BuildMultipleBootApp, which
                // attaches EndOperation to each template.
                var template = new ProtocolTemplate(StandardTemplateFactory.MultiQuerySequence(
                        u, logger, retryLimit));
                protocols.Add(new Tuple<Update, ProtocolTemplate>(u, template));
                // Stops after the first update, so only one template is set however many firmwares
                // are passed. With an empty dictionary no template is added at all. Dictionary
                // order decides which update comes first.
                break;
            }

            app.SetTemplates(protocols);
            return app;
        }

        /// <summary>
        ///     Creates a MultipleBootApp using connection parameters from a manifest file.
        /// </summary>
        /// <param name="firmwares">Firmware srec paths and their manifest records.</param>
        /// <param name="optionalComPort">
        ///     A string containing a specific port name which will be used for communication.</param>
        /// <param name="connectionRetries">Number of times to retry connection to firmware.</param>
        /// <param name="timeout">Timeout in milliseconds used in communication.</param>
        /// <param name="wakeTimeout">Timeout in milliseconds used in connection process.</param>
        /// <param name="retryLimit">Number of times to retry a message if a wrong message is received.</param>
        /// <param name="endLimit">
        ///     Number of times to retry an end operation if a wrong message is
        ///     received.
        /// </param>
        /// <param name="relaxed">Allows same application and bootloader versions to load.</param>
        /// <param name="allowedDowngrade">Is downgrade of app or boot allowed?.</param>
        /// <param name="bluetoothAddress">Address of bluetooth device.</param>
        /// <param name="logger">Logger to use during boot process.</param>
        /// <param name="queryInfoOnly">Only query the devices instead of loading them.</param>
        /// <returns>An instance of MultiBootApp.</returns>
        public MultipleBootApp BuildMultipleBootApp(Dictionary<string, ManifestRecord> firmwares,
            string optionalComPort, int connectionRetries, int timeout,
            int wakeTimeout, int retryLimit, int endLimit, bool relaxed, bool allowedDowngrade, ulong bluetoothAddress,
            ILogger logger, bool queryInfoOnly = false)
        {
            // Every firmware builds its own stream and framer, but the link settings come from the
            // first record.
            var settings = ConfigureMultipleProfile(new List<ManifestRecord>(firmwares.Values), optionalComPort,
                connectionRetries, timeout, wakeTimeout, bluetoothAddress, logger);

            // The boot target profile information is stored in the record itself since bluetooth is a broadcast mode.
            var updates = ConfigureMultipleUpdates(firmwares);

            List<Tuple<Update, ProtocolTemplate>> protocols = new List<Tuple<Update, ProtocolTemplate>>();
            foreach (var u in updates)
            {
                // Each device gets a query or load sequence followed by an end operation, which is
                // retried up to endLimit times. relaxed is passed to both the load sequence and
                // the end operation.
                var template = new ProtocolTemplate(queryInfoOnly ? StandardTemplateFactory.MultiQuerySequence(
                        u, logger, retryLimit) : StandardTemplateFactory.NoEndSequence(
                        u, logger, retryLimit, relaxed, allowedDowngrade), StandardTemplateFactory.EndOperation(u,
                    logger, endLimit, relaxed));
                protocols.Add(new Tuple<Update, ProtocolTemplate>(u, template));
            }

            settings.SetTemplates(protocols);
            return settings;
        }

        /// <summary>
        ///     Creates a BootApp using connection parameters from a manifest file.
        /// </summary>
        /// <param name="manifest">Manifest record to load connection parameters from.</param>
        /// <param name="srecPath">The path of the srec file for the target.</param>
        /// <param name="optionalComPort">
        ///     A string containing a specific port name which will be used for communication.</param>
        /// <param name="connectionRetries">Number of times to retry connection to firmware.</param>
        /// <param name="timeout">Timeout in milliseconds used in communication.</param>
        /// <param name="wakeTimeout">Timeout in milliseconds used in connection process.</param>
        /// <param name="retryLimit">Number of times to retry a message if a wrong message is received.</param>
        /// <param name="relaxed">Allows same application and bootloader versions to load.</param>
        /// <param name="allowedDowngrade">Is downgrade of app or boot allowed?.</param>
        /// <param name="bluetoothAddress">Address of bluetooth device.</param>
        /// <param name="logger">Logger to use during boot process.</param>
        /// <returns>An instance of BootApp.</returns>
        public BootApp BuildApp(ManifestRecord manifest, string srecPath, string optionalComPort,
            int connectionRetries, int timeout,
            int wakeTimeout, int retryLimit, bool relaxed, bool allowedDowngrade, ulong bluetoothAddress,
            ILogger logger, bool queryInfoOnly = false, bool sendEnd = true, bool validatePackets = false)
        {
            // For CAN the framer is null; ConfigureCanPort never receives one.
            var framer = ConfigureFramer(manifest);
            var app = ConfigureApp(manifest, optionalComPort, connectionRetries, timeout,
                wakeTimeout, framer, bluetoothAddress, logger, validatePackets);

            // Opens the srec file here, so a missing path throws before any template is built.
            // maxDataBytes is truncated to int.
            var stream = CreateFirmwareStream(srecPath, (int)manifest.communications.maxDataBytes,
                manifest.fillPattern);
            // Any fill pattern other than PATTERN_00 uses 0xFF, including one that is neither 00
            // nor FF. CreateFirmwareStream, by contrast, uses an empty fill string in that case.
            byte fillChar = 0xFF;
            if (manifest.fillPattern == ManifestRecord.FillPattern.PATTERN_00)
            {
                fillChar = 0x00;
            }

            ProtocolTemplate template;
            // A query-only session still opens and passes the firmware stream, so srecPath must be
            // valid even when nothing is loaded.
            if (queryInfoOnly)
            {
                template = new ProtocolTemplate(StandardTemplateFactory.QuerySequence(
                    GetTargetVersion(manifest.target),
                    GetAppVersionFrom(manifest.software, fillChar), logger, retryLimit, sendEnd));
            }
            else
            {
                template = new ProtocolTemplate(StandardTemplateFactory.StandardSequence(
                    GetTargetVersion(manifest.target),
                    GetAppVersionFrom(manifest.software, fillChar), stream, logger, retryLimit, relaxed,
                    allowedDowngrade));
            }

            // The template and the stream are attached together; the app is not ready to start
            // until this call.
            app.SetConstraints(template, stream);
            return app;
        }

        /// <summary>
        /// Overload without connectionRetries; it uses 10 retries and keeps the sendEnd and
        /// validatePackets defaults.
        /// </summary>
        public BootApp BuildApp(ManifestRecord manifest, string srecPath, string optionalComPort,
            int timeout,
            int wakeTimeout, int retryLimit, bool relaxed, bool allowedDowngrade, ulong bluetoothAddress,
            ILogger logger, bool queryInfoOnly = false)
        {
            // The literal 10 fills connectionRetries, and the positional order shifts timeout into
            // its place after it.
            return BuildApp(manifest, srecPath, optionalComPort, 10,
                timeout, wakeTimeout, retryLimit, relaxed, allowedDowngrade, bluetoothAddress, logger, queryInfoOnly);
        }

        /// <summary>
        /// The fill string is "00", "FF", or empty when the pattern is neither.
        /// </summary>
        private static FirmwareStream CreateFirmwareStream(string srecPath, int maxTransmissionSize,
            ManifestRecord.FillPattern fillPattern)
        {
            // The reader keeps the file open; this method never disposes it.
            var reader = new SRecordReader(new StreamReader(srecPath));

            string fill = string.Empty;
            if (fillPattern == ManifestRecord.FillPattern.PATTERN_00)
            {
                fill = "00";
            }
            else if (fillPattern == ManifestRecord.FillPattern.PATTERN_FF)
            {
                fill = "FF";
            }

            var stream = new FirmwareStream(reader, maxTransmissionSize, fill);
            return stream;
        }

        /// <summary>
        /// Returns null for CAN, a point-to-point framer for direct framing, or an addressed framer
        /// for addressed framing. The CAN check comes first, so a CAN manifest needs no framing
        /// value.
        /// </summary>
        private static IIspFramer ConfigureFramer(ManifestRecord manifest)
        {
            if (manifest.communicationMode == ManifestRecord.CommunicationMode.CAN_BUS)
            {
                return null;
            }
            else if (manifest.networkFraming == ManifestRecord.NetworkFraming.DIRECT_FRAMING)
            {
                return new PointToPointFramer();
            }
            else if (manifest.networkFraming == ManifestRecord.NetworkFraming.ADDRESSED_FRAMING)
            {
                // The addressed framer takes its destination from the Bluetooth server settings
                // even when the link is serial or IrDA. The destination is cast to ushort, so
                // values above 65535 wrap; for example, 65537 becomes 1.
                var address = manifest.bluetoothServerSettings.destination;
                return new NetworkFramer(0, (ushort)address);
            }

            throw new InvalidOperationException("Manifest must contain a framing method.");
        }


        /// <summary>
        ///     Create a target version from settings from the manifest.
        /// </summary>
        /// <param name="target">Settings from the manifest.</param>
        /// <returns>A target version.</returns>
        private static TargetVersion GetTargetVersion(ManifestRecord.TargetInformation target)
        {
            // The acknowledgement, echo and signature bytes are fixed; only the version, build,
            // target and hardware fields come from the manifest. The byte and ushort casts wrap
            // out-of-range manifest values; for example, a major version of 256 becomes 0.
            return
                new TargetVersion
                {
                    AcknowledgementResponse = 0xA0,
                    CommandEcho = 0x11,
                    Signature1 = 0x4D,
                    Signature2 = 0x53,
                    Signature3 = 0x41,
                    MajorVersion = (byte)target.bootloaderVersionMajor,
                    MinorVersion = (byte)target.bootloaderVersionMinor,
                    Build = (ushort)target.bootloaderBuild,
                    TargetId = (ushort)target.targetID,
                    HardwareVersion = (byte)target.hardwareRevision
                };
        }

        /// <summary>
        ///     Creates an application version from settings from the manifest.
        /// </summary>
        /// <param name="software">Settings from the manifest.</param>
        /// <returns>An application version.</returns>
        private static ApplicationVersion GetAppVersionFrom(ManifestRecord.SoftwareInformation software, byte fillChar)
        {
            // CommandEcho is 0x12 here versus 0x11 for the target version, so the two replies are
            // told apart by this byte.
            var appVersion =
                new ApplicationVersion
                {
                    AcknowledgementResponse = 0xA0,
                    CommandEcho = 0x12,
                    MajorVersion = (byte)software.softwareVersionMajor,
                    MinorVersion = (byte)software.softwareVersionMinor,
                    Build = (ushort)software.build
                };
            // Gives the version the same 0x00 or 0xFF that the stream pads with, taken from the
            // manifest fill pattern.
            appVersion.FillChar = fillChar;
            return appVersion;
        }

        /// <summary>
        ///     Configures the application to bootload multiple devices.
        /// </summary>
        /// <param name="fws">Dictionary containing a path containing the firmware srec path to load, and its manifest record.</param>
        /// <returns>A collection of Updates used by the bootloader.</returns>
        private static IEnumerable<Update> ConfigureMultipleUpdates(Dictionary<string, ManifestRecord> fws)
        {
            List<Update> updates = new List<Update>();
            // Builds one update per firmware, each with its own framer, stream, protocol instance
            // and translator, so no state machine is shared between devices.
            foreach (var kvp in fws)
            {
                var manifest = kvp.Value;
                var framer = ConfigureFramer(manifest);
                var stream = CreateFirmwareStream(kvp.Key, (int)manifest.communications.maxDataBytes,
                    manifest.fillPattern);

                ITranslator translator;
                var observer = new BootloaderMessageObserver();
                INetworkProtocol protocol;
                switch (manifest.networkFraming)
                {
                    case ManifestRecord.NetworkFraming.DIRECT_FRAMING:
                        // The 64 passed to the direct-framing state machine is the same in every
                        // configure method; keep them in step.
                        protocol = new P2PStateMachine(observer, 64);
                        translator = new PointToPointNetworkTranslator();
                        break;

                    case ManifestRecord.NetworkFraming.ADDRESSED_FRAMING:
                        protocol = new P2AStateMachine(observer);
                        translator = new AddressedNetworkTranslator();
                        break;

                    default:
                        // Direct and addressed framing are the only formats accepted here;
                        // anything else throws while building the list.
                        throw new ArgumentOutOfRangeException("A frame format must be supplied.", new Exception());
                }

                byte fillChar = 0xFF;
                if (manifest.fillPattern == ManifestRecord.FillPattern.PATTERN_00)
                {
                    fillChar = 0x00;
                }

                updates.Add(new Update(GetTargetVersion(manifest.target),
                    GetAppVersionFrom(manifest.software, fillChar), stream, framer, protocol, translator));
            }
            return updates;
        }

        /// <summary>
        ///     Configures a boot application using configuration parameters.
        /// </summary>
        /// <param name="manifest">Manifest record to use to configure the application.</param>
        /// <param name="optionalPort">Optional Port name to override manifest.</param>
        /// <param name="retries">The number of attempts to communicate before failing connection.</param>
        /// <param name="timeout">The time in milliseconds to allow a firmware to respond.</param>
        /// <param name="wakeTimeout">The time in milliseconds to allow a firmware to respond when connecting.</param>
        /// <param name="framer">The framer to use to create and extract messages.</param>
        /// <param name="bluetoothAddress">The address of a bluetooth device to target.</param>
        /// <param name="logger">The logger to use.</param>
        private static BootApp ConfigureApp(ManifestRecord manifest, string optionalPort, int retries, int timeout,
            int wakeTimeout, IIspFramer framer, ulong bluetoothAddress, ILogger logger, bool validatePackets)
        {
            // SERIAL_PORT and IRDA use optionalPort; BT_CLIENT uses bluetoothAddress and retries;
            // CAN ignores the framer, the retries and the port.
            if (manifest.communicationMode == ManifestRecord.CommunicationMode.SERIAL_PORT)
            {
                return ConfigureSerialPort(manifest, optionalPort, timeout, framer, logger, validatePackets);
            }
            else if (manifest.communicationMode == ManifestRecord.CommunicationMode.CAN_BUS)
            {
                return ConfigureCanPort(manifest, timeout, wakeTimeout, logger);
            }
            else if (manifest.communicationMode == ManifestRecord.CommunicationMode.BT_CLIENT)
            {
                return ConfigureBTClient(manifest, retries, timeout, wakeTimeout, framer, bluetoothAddress, logger);
            }
            else if (manifest.communicationMode == ManifestRecord.CommunicationMode.IRDA)
            {
                return ConfigureIrDAInterface(manifest, optionalPort, framer, timeout, logger, validatePackets);
            }

            throw new InvalidOperationException("Manifest must contain a valid communication mode.");
        }

        private static MultipleBootApp ConfigureMultipleProfile(List<ManifestRecord> records, string optionalPort,
            int retries, int timeout, int wakeTimeout, ulong bluetoothAddress, ILogger logger)
        {
            // TrueForAll is true for an empty list, and records[0] would then throw
            // ArgumentOutOfRangeException.
            if (records.TrueForAll(m => m.communicationMode == ManifestRecord.CommunicationMode.BT_CLIENT))
            {
                return ConfigureMultipleBTClient(records[0], retries, timeout, wakeTimeout, bluetoothAddress, logger);
            }

            throw new InvalidOperationException("Manifest must contain a valid communication mode.");
        }

        private static BootApp ConfigureIrDAInterface(ManifestRecord manifest, string optionalPort, IIspFramer framer,
            int timeout, ILogger logger, bool validatePackets)
        {
            // The baud rate is truncated to int and applied with ChangeBaud when the session
            // starts.
            var baudRate = (int)manifest.communications.baudRate;

            ITranslator translator;
            var observer = new BootloaderMessageObserver();
            INetworkProtocol protocol;
            switch (manifest.networkFraming)
            {
                case ManifestRecord.NetworkFraming.DIRECT_FRAMING:
                    protocol = new P2PStateMachine(observer, 64);
                    translator = new PointToPointNetworkTranslator();
                    break;

                case ManifestRecord.NetworkFraming.ADDRESSED_FRAMING:
                    protocol = new P2AStateMachine(observer);
                    translator = new AddressedNetworkTranslator();
                    break;

                default:
                    throw new ArgumentOutOfRangeException("A frame format must be supplied.", new Exception());
            }
            return new IrDABootApp(optionalPort, baudRate, translator, protocol, timeout, framer, logger, validatePackets);
        }

        private static BootApp ConfigureBTClient(ManifestRecord manifest, int retries, int timeout,
            int waketimeout, IIspFramer framer, ulong bluetoothAddress, ILogger logger)
        {
            // The default key "1234" is used when the manifest has none.
            var pairingKey = "1234";
            if (manifest.bluetoothServerSettings.HasPairingKey)
            {
                pairingKey = manifest.bluetoothServerSettings.pairingKey;
            }

            ITranslator translator;
            var observer = new BootloaderMessageObserver();
            INetworkProtocol protocol;
            switch (manifest.networkFraming)
            {
                case ManifestRecord.NetworkFraming.DIRECT_FRAMING:
                    protocol = new P2PStateMachine(observer, 64);
                    translator = new PointToPointNetworkTranslator();
                    break;

                case ManifestRecord.NetworkFraming.ADDRESSED_FRAMING:
                    protocol = new P2AStateMachine(observer);
                    translator = new AddressedNetworkTranslator();
                    break;

                default:
                    throw new ArgumentOutOfRangeException("A frame format must be supplied.", new Exception());
            }
            return new BluetoothBootApp(bluetoothAddress, protocol, translator, retries,
                timeout, waketimeout, pairingKey, framer, logger);
        }

        private static MulitpleBluetoothBootApp ConfigureMultipleBTClient(ManifestRecord manifest, int retries,
            int timeout, int waketimeout, ulong bluetoothAddress, ILogger logger)
        {
            var pairingKey = "1234";
            if (manifest.bluetoothServerSettings.HasPairingKey)
            {
                pairingKey = manifest.bluetoothServerSettings.pairingKey;
            }
            return new MulitpleBluetoothBootApp(bluetoothAddress, retries, timeout, waketimeout, pairingKey, logger);
        }

        private static BootApp ConfigureCanPort(ManifestRecord manifest, int timeout, int wakeTimeout, ILogger logger)
        {
            ITranslator translator = new CanBusNetworkTranslator();
            INetworkProtocol protocol = new CanP2AStateMachine(new BootloaderMessageObserver());
            // These defaults apply when the manifest has no CAN settings: destination 2, extended
            // frames, 20K baud.
            byte destination = 2;
            FramesType framesType = FramesType.EX_DATA_FRAME;
            Baudrates baudRate = Baudrates.CAN_BAUD_20K;
            if (manifest.HasCanSettings)
            {
                switch (manifest.canSettings.canBaudRate)
                {
                    case ManifestRecord.CanBaudRates._1M:
                        baudRate = Baudrates.CAN_BAUD_1M;
                        break;
                    case ManifestRecord.CanBaudRates._500K:
                        baudRate = Baudrates.CAN_BAUD_500K;
                        break;
                    case ManifestRecord.CanBaudRates._250K:
                        baudRate = Baudrates.CAN_BAUD_250K;
                        break;
                    case ManifestRecord.CanBaudRates._125K:
                        baudRate = Baudrates.CAN_BAUD_125K;
                        break;
                    case ManifestRecord.CanBaudRates._100K:
                        baudRate = Baudrates.CAN_BAUD_100K;
                        break;
                    case ManifestRecord.CanBaudRates._50K:
                        baudRate = Baudrates.CAN_BAUD_50K;
                        break;
                    case ManifestRecord.CanBaudRates._20K:
                        baudRate = Baudrates.CAN_BAUD_20K;
                        break;
                    case ManifestRecord.CanBaudRates._10K:
                        baudRate = Baudrates.CAN_BAUD_10K;
                        break;
                    case ManifestRecord.CanBaudRates._5K:
                        baudRate = Baudrates.CAN_BAUD_5K;
                        break;

                    // An unknown rate falls back to 20K instead of throwing.
                    default:
                        baudRate = Baudrates.CAN_BAUD_20K;
                        break;
                }

                switch (manifest.canSettings.frameType)
                {
                    case ManifestRecord.CanFrameType.INIT_TYPE_ST:
                        framesType = FramesType.ST_DATA_FRAME;
                        break;
                    case ManifestRecord.CanFrameType.INIT_TYPE_EX:
                        framesType = FramesType.EX_DATA_FRAME;
                        break;
                    default:
                        framesType = FramesType.EX_DATA_FRAME;
                        break;
                }

                // The destination is cast to a byte, so 258 becomes 2.
                destination = (byte)manifest.canSettings.destination;
            }
            return new CanBootApp(translator, protocol, timeout, wakeTimeout, destination, framesType, baudRate, logger);
        }

        private static BootApp ConfigureSerialPort(ManifestRecord manifest, string optionalComPort, int timeout,
            IIspFramer framer, ILogger logger, bool validatePackets)
        {
            // Unlike IrDA, serial throws for an unknown stop-bits or parity value.
            var baudRate = (int)manifest.communications.baudRate;

            System.IO.Ports.StopBits stopBits;
            switch (manifest.communications.stopBits)
            {
                case ManifestRecord.StopBits._0:
                    stopBits = System.IO.Ports.StopBits.None;
                    break;
                case ManifestRecord.StopBits._1:
                    stopBits = System.IO.Ports.StopBits.One;
                    break;
                case ManifestRecord.StopBits._2:
                    stopBits = System.IO.Ports.StopBits.Two;
                    break;
                default:
                    // StopBits.None is mapped as given; System.IO.Ports.SerialPort rejects None
                    // when it is assigned.
                    throw new ArgumentOutOfRangeException();
            }

            int dataBits = (int)manifest.communications.dataBits;

            System.IO.Ports.Parity parity;
            switch (manifest.communications.parity)
            {
                case ManifestRecord.Parity.NONE:
                    parity = System.IO.Ports.Parity.None;
                    break;
                case ManifestRecord.Parity.ODD:
                    parity = System.IO.Ports.Parity.Odd;
                    break;
                case ManifestRecord.Parity.EVEN:
                    parity = System.IO.Ports.Parity.Even;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            ITranslator translator;
            var observer = new BootloaderMessageObserver();
            INetworkProtocol protocol;
            switch (manifest.networkFraming)
            {
                case ManifestRecord.NetworkFraming.DIRECT_FRAMING:
                    protocol = new P2PStateMachine(observer, 64);
                    translator = new PointToPointNetworkTranslator();
                    break;

                case ManifestRecord.NetworkFraming.ADDRESSED_FRAMING:
                    protocol = new P2AStateMachine(observer);
                    translator = new AddressedNetworkTranslator();
                    break;

                default:
                    throw new ArgumentOutOfRangeException("A frame format must be supplied.", new Exception());
            }

            return new SerialBootApp(optionalComPort, baudRate, stopBits, dataBits, parity, translator, protocol,
                timeout, framer, logger, validatePackets);
        }
    }
}
