/*
 * Turns a parsed manifest plus caller options into a ready BootApp. BuildApp picks the framer
 * first, because the transport builders take it. Then it builds the transport-specific BootApp,
 * opens the S-record file as a FirmwareStream, and finally calls SetConstraints with the expected
 * target and application versions taken from the manifest. The communicationMode field selects the
 * transport. The networkFraming field selects both the framer and the matching protocol state
 * machine and translator, so those two choices come from the same field. Unsupported modes or
 * framings throw InvalidOperationException or ArgumentOutOfRangeException while the app is being
 * built.
 */
using System;
using System.IO;
using Bootloader;
using Bootloader.Translator;
using Bootloader.WireTypes;
using ISP;
using Elronex.Bus.Can;
using Elronex.NetworkProtocols;
using NetworkFrames;
using Elronex.Logging;
using SRecordEncrypter;

namespace ApplicationLayer
{
    public class BootAppConfigurator
    {
        public BootApp BuildApp(ManifestRecord manifest, string srecPath, string optionalComPort, int timeout, int wakeTimeout, int retryLimit, bool relaxed, ulong bluetoothAddress, ILogger logger)
        {
            // Must run before ConfigureProfile, which passes the framer into the Bluetooth, serial
            // and IrDA apps.
            IIspFramer framer = ConfigureFramer(manifest);
            BootApp bootApp = ConfigureProfile(manifest, optionalComPort, timeout, wakeTimeout, framer, bluetoothAddress, logger);
            // maxDataBytes is cast to int and passed as the stream's maximum transmission size.
            FirmwareStream firmwareStream = ConfigureFirmware(srecPath, (int) manifest.communications.maxDataBytes, manifest.fillPattern);
            // SetConstraints comes last so the app built above receives the version checks and the
            // firmware. Without it, DoBootload and PercentComplete would hit null fields.
            bootApp.SetConstraints(GetTargetVersion(manifest.target), GetAppVersion(manifest.software), firmwareStream, retryLimit, relaxed); 
            return bootApp;           
        }

        private static FirmwareStream ConfigureFirmware(string srecPath, int maxTransmissionSize, ManifestRecord.FillPattern fillPattern)
        {
            // The file is opened here and stays held by the reader. A missing path throws before
            // SetConstraints runs.
            var file = new StreamReader(srecPath);
            IRecordReader reader = new SRecordReader(file);
            // Any fill pattern other than zeros gives "FF". The byte reaches the stream as a
            // two-character hex string.
            var fillbyte = "FF";
            if (fillPattern == ManifestRecord.FillPattern.zeros)
            {
                fillbyte = "00";
            }

            var firmwareStream = new FirmwareStream(reader, maxTransmissionSize, fillbyte);
            return firmwareStream;
        }

        private static IIspFramer ConfigureFramer(ManifestRecord manifest)
        {
            // CAN mode gets a null framer, because CanBootApp takes no framer.
            if (manifest.communicationMode == ManifestRecord.CommunicationMode.canNetworkAddress)
            {
                return null;
            }

            if (manifest.networkFraming == ManifestRecord.NetworkFraming.PointToPointFraming)
            {
                return new PointToPointFramer();
            }

            if (manifest.networkFraming == ManifestRecord.NetworkFraming.AddressedFraming)
            {
                // The destination is read from the Bluetooth server settings for every mode that
                // reaches this line, serial and IrDA included. The ushort cast keeps its low 16
                // bits.
                return new NetworkFramer(0x0000, (ushort)manifest.bluetoothServerSettings.destination);
            }

            // Reached when any mode other than CAN has neither framing. That includes the USB HID
            // mode, even though ConfigureHIDInterface builds its own framer.
            throw new InvalidOperationException("Manifest must contain a framing method.");
        }

        private static TargetVersion GetTargetVersion(ManifestRecord.TargetInformation target)
        {
            // Builds the reply the device must match for the target-version check. 0xA0 is the
            // code BootApp.GetNackReason names "Target ACK", and the echo value is fixed here. The
            // casts keep only the low bits in the default unchecked context, so a bootloaderBuild
            // of 70000 becomes 70000 − 65536 = 4464.
            var targetVersion = new TargetVersion
            {
                AcknowledgementResponse = 0xA0,
                CommandEcho = 0x11,
                Signature1 = 0x4D,//M
                Signature2 = 0x53,//S
                Signature3 = 0x41,//A
                MajorVersion = (byte) target.bootloaderVersionMajor,
                MinorVersion = (byte)target.bootloaderVersionMinor,
                Build = (UInt16)target.bootloaderBuild,
                TargetId = (UInt16)target.targetID,
                HardwareVersion = (byte)target.hardwareRevision,
            };
            return targetVersion;
        }

        private static ApplicationVersion GetAppVersion(ManifestRecord.SoftwareInformation software)
        {
            // Same pattern for the application-version check, with its own fixed echo value and no
            // signature bytes.
            var applicationVersion = new ApplicationVersion
            {
                AcknowledgementResponse = 0xA0,
                CommandEcho = 0x12,
                MajorVersion = (byte)software.softwareVersionMajor,
                MinorVersion = (byte)software.softwareVersionMinor,
                Build = (UInt16)software.build,
            };
            return applicationVersion;
        }

        private static BootApp ConfigureProfile(ManifestRecord manifest, string optionalPort, int timeout, int wakeTimeout, IIspFramer framer, ulong bluetoothAddress, ILogger logger)
        {
            // Modes are tested in order and the first match wins. Each branch calls its Verify
            // method, which contains no checks, before building the app.
            if (manifest.communicationMode == ManifestRecord.CommunicationMode.Serial)
            {
                VerifySerialSettings();
                return ConfigureSerialPort(manifest, optionalPort, timeout, framer, logger);
            }
            if (manifest.communicationMode == ManifestRecord.CommunicationMode.canNetworkAddress)
            {
                VerifyCanSettings();
                return ConfigureCanPort(manifest, timeout, wakeTimeout, logger);
            }
            if (manifest.communicationMode == ManifestRecord.CommunicationMode.BluetoothRfcomm)
            {
                VerifyBTSettings();
                return ConfigureBTClient(manifest, timeout, framer, bluetoothAddress, logger);
            }
            if (manifest.communicationMode == ManifestRecord.CommunicationMode.UsbHoneywell)
            {
                VerifyHIDInterfaceSettings();
                return ConfigureHIDInterface(manifest, timeout, logger);
            }
            if (manifest.communicationMode == ManifestRecord.CommunicationMode.UsbIrDA)
            {
                VerifyIrDASettings();
                return ConfigureIrDAInterface(manifest, optionalPort, framer,timeout, logger);
            }

            // Any mode without a branch above stops the build here.
            throw new InvalidOperationException("Manifest must contain a valid communication mode.");
        }

        private static BootApp ConfigureIrDAInterface(ManifestRecord manifest, string optionalPort, IIspFramer framer, int timeout, ILogger logger)
        {
            // The manifest's baud rate is cast to int and passed straight through.
            int baudRate = (int)manifest.communications.baudRate;
            ITranslator translator;
            var bootloaderMessageObserver = new Bootloader.WireTypes.BootloaderMessageObserver();
            INetworkProtocol networkProtocol;
            // This switch and ConfigureFramer read the same field, so the protocol, translator and
            // framer agree. Addressed framing uses the addressed state machine; point-to-point
            // uses the P2P machine with the constant 64u.
            switch (manifest.networkFraming)
            {
                case ManifestRecord.NetworkFraming.AddressedFraming:
                    networkProtocol = new P2AStateMachine(bootloaderMessageObserver);
                    translator = new AddressedNetworkTranslator();
                    break;
                case ManifestRecord.NetworkFraming.PointToPointFraming:
                    networkProtocol = new P2PStateMachine(bootloaderMessageObserver, 64u);
                    translator = new PointToPointNetworkTranslator();
                    break;
                default:
                    // Only the two framings are handled; anything else fails the build.
                    throw new ArgumentOutOfRangeException("A frame format must be supplied.", new Exception());
            }
            
            return new IrDABootApp(optionalPort, baudRate, translator, networkProtocol, timeout, framer, logger);
        }

        private static void VerifyIrDASettings()
        {
            
        }

        private static BootApp ConfigureBTClient(ManifestRecord manifest, int timeout, IIspFramer framer, ulong bluetoothAddress, ILogger logger)
        {
            // Built-in default, used when the manifest's Bluetooth settings carry no pairing key.
            string pairingKey = "1234";
            if (manifest.bluetoothServerSettings.HasPairingKey)
            {
                pairingKey = manifest.bluetoothServerSettings.pairingKey;
            }
            ITranslator translator;
            var bootloaderMessageObserver = new Bootloader.WireTypes.BootloaderMessageObserver();
            INetworkProtocol networkProtocol;
            // Same framing choice as the serial and IrDA builders, with a fresh observer for each
            // app.
            switch (manifest.networkFraming)
            {
                case ManifestRecord.NetworkFraming.AddressedFraming:
                    networkProtocol = new P2AStateMachine(bootloaderMessageObserver);
                    translator = new AddressedNetworkTranslator();
                    break;
                case ManifestRecord.NetworkFraming.PointToPointFraming:
                    networkProtocol = new P2PStateMachine(bootloaderMessageObserver, 64u);
                    translator = new PointToPointNetworkTranslator();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("A frame format must be supplied.", new Exception());
            }

            return new BluetoothBootApp(bluetoothAddress, networkProtocol, translator, timeout, pairingKey, framer, logger);
        }

        private static void VerifyBTSettings()
        {
            
        }

        private static BootApp ConfigureCanPort(ManifestRecord manifest, int timeout, int wakeTimeout, ILogger logger)
        {
            // CAN always uses the CAN addressed state machine and translator, whatever
            // networkFraming says.
            var bob = new Bootloader.WireTypes.BootloaderMessageObserver();
            INetworkProtocol networkProtocol = new CanP2AStateMachine(bob);
            ITranslator translator = new CanBusNetworkTranslator();
            // The defaults of extended frames, 20 kbit/s and destination 0x02 survive only when
            // the manifest has no CAN settings block.
            var framesType = FramesType.Extended;
            var canBaudRate = Baudrates.KCAN_BAUD_20K;
            var address = (byte)0x02; //hardcoded to be just like previous implementations

            if (manifest.HasCanSettings)
            {
                // A baud rate with no case falls back to 20 kbit/s, the same as the initial
                // default.
                switch (manifest.canSettings.canBaudRate)
                {
                    case ManifestRecord.CanBaudRates._1000Kbps:
                        canBaudRate = Baudrates.KCAN_BAUD_1000K;
                        break;
                    case ManifestRecord.CanBaudRates._500Kbps:
                        canBaudRate = Baudrates.KCAN_BAUD_500K;
                        break;
                    case ManifestRecord.CanBaudRates._250Kbps:
                        canBaudRate = Baudrates.KCAN_BAUD_250K;
                        break;
                    case ManifestRecord.CanBaudRates._125Kbps:
                        canBaudRate = Baudrates.KCAN_BAUD_125K;
                        break;
                    case ManifestRecord.CanBaudRates._100Kbps:
                        canBaudRate = Baudrates.KCAN_BAUD_100K;
                        break;
                    case ManifestRecord.CanBaudRates._50Kbps:
                        canBaudRate = Baudrates.KCAN_BAUD_50K;
                        break;
                    case ManifestRecord.CanBaudRates._20Kbps:
                        canBaudRate = Baudrates.KCAN_BAUD_20K;
                        break;
                    case ManifestRecord.CanBaudRates._10Kbps:
                        canBaudRate = Baudrates.KCAN_BAUD_10K;
                        break;
                    case ManifestRecord.CanBaudRates._5Kbps:
                        canBaudRate = Baudrates.KCAN_BAUD_5K;
                        break;
                    default:
                        canBaudRate = Baudrates.KCAN_BAUD_20K;
                        break;
                }

                // An unmatched frame type falls back to extended frames.
                switch (manifest.canSettings.frameType)
                {
                    case ManifestRecord.CanFrameType.Standard:
                        framesType = FramesType.Standard;
                        break;
                    case ManifestRecord.CanFrameType.Extended:
                        framesType = FramesType.Extended;
                        break;
                    default:
                        framesType = FramesType.Extended;
                        break;
                }

                // The cast keeps only the low byte, so a destination of 0x102 becomes 0x02.
                address = (byte)manifest.canSettings.destination;
            }
            
            return new CanBootApp(translator, networkProtocol, timeout, wakeTimeout, address, framesType, canBaudRate, logger);
        }

        private static void VerifySerialSettings()
        {
            
        }

	    private static BootApp ConfigureSerialPort(ManifestRecord manifest, string optionalComPort, int timeout, IIspFramer framer, ILogger logger)
        {
            // Baud rate and data bits are cast straight from the manifest with no range check.
            int baudRate = (int)manifest.communications.baudRate;

            System.IO.Ports.StopBits stopBits;
            // An unmapped stop-bits value throws ArgumentOutOfRangeException; there is no
            // fallback.
            switch (manifest.communications.stopBits)
            {
                case ManifestRecord.StopBits.one:
                    stopBits = System.IO.Ports.StopBits.One;
                    break;
                case ManifestRecord.StopBits.onepointfive:
                    stopBits = System.IO.Ports.StopBits.OnePointFive;
                    break;
                case ManifestRecord.StopBits.two:
                    stopBits = System.IO.Ports.StopBits.Two;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            int dataBits = (int)manifest.communications.dataBits;

            System.IO.Ports.Parity parity;
            // Parity is mapped the same way and throws the same exception for an unmapped value.
            switch (manifest.communications.parity)
            {
                case ManifestRecord.Parity.none:
                    parity = System.IO.Ports.Parity.None;
                    break;
                case ManifestRecord.Parity.odd:
                    parity = System.IO.Ports.Parity.Odd;
                    break;
                case ManifestRecord.Parity.even:
                    parity = System.IO.Ports.Parity.Even;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            ITranslator translator;
            var bootloaderMessageObserver = new Bootloader.WireTypes.BootloaderMessageObserver();
            INetworkProtocol networkProtocol;
            switch (manifest.networkFraming)
            {
                case ManifestRecord.NetworkFraming.AddressedFraming:
                    networkProtocol = new P2AStateMachine(bootloaderMessageObserver);
                    translator = new AddressedNetworkTranslator();
                    break;
                case ManifestRecord.NetworkFraming.PointToPointFraming:
                    networkProtocol = new P2PStateMachine(bootloaderMessageObserver, 64u);
                    translator = new PointToPointNetworkTranslator();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("A frame format must be supplied.", new Exception());
            }

            // The port name is passed through unchanged.
            return new SerialBootApp(optionalComPort, baudRate, stopBits, dataBits, parity, translator, networkProtocol, timeout, framer, logger);
        }

        private static void VerifyCanSettings()
        {
            
        }

        private static BootApp ConfigureI2CBusPort(ManifestRecord manifest, string optionalComPort, int timeout, ILogger logger)
        {
            // Convert.ToInt32 turns a null string into 0 and throws FormatException for
            // non-numeric text. For example, "3" gives port 3.
            var comPort = Convert.ToInt32(optionalComPort);
            var slaveAddress = (ushort)manifest.i2CSettings.slaveAddress;
            var bootloaderMessageObserver = new Bootloader.WireTypes.BootloaderMessageObserver();
            // I2C always uses point-to-point framing with its own framer and ignores the
            // manifest's framing field.
            INetworkProtocol networkProtocol = new P2PStateMachine(bootloaderMessageObserver, 64u);
            ITranslator translator = new PointToPointNetworkTranslator();
            IIspFramer framer = new PointToPointFramer();
            return new I2CBootApp(comPort, slaveAddress, timeout, networkProtocol, translator, framer, logger);
        }

        private static void VerifyI2CSettings()
        {
            
        }

        private static BootApp ConfigureHIDInterface(ManifestRecord manifest, int timeout, ILogger logger)
        {
            var bootloaderMessageObserver = new Bootloader.WireTypes.BootloaderMessageObserver();
            // The HID app likewise always uses point-to-point framing with its own framer, so the
            // framer from ConfigureFramer is not passed in.
            INetworkProtocol networkProtocol = new P2PStateMachine(bootloaderMessageObserver, 64u);
            ITranslator translator = new PointToPointNetworkTranslator();
            IIspFramer framer = new PointToPointFramer();
            // The HidBootApp constructor takes pid before vid; both are cast to 16 bits.
            return new HidBootApp(networkProtocol, translator, framer, timeout, (ushort)manifest.hidSettings.pid, (ushort)manifest.hidSettings.vid, logger);
        }

        private static void VerifyHIDInterfaceSettings()
        {
            
        }
    }
}
