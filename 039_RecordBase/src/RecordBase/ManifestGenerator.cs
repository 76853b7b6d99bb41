/*
 * Assembles ManifestRecord values from plain arguments. Each Build method fills one nested
 * settings object through an object initializer and returns it, and BuildManifest then gathers
 * those parts into one record. The class keeps no state and each call creates a new object, so the
 * parts can be built in any order before they are passed to BuildManifest.
 */
using System;
using ISP;

namespace RecordBase {
    public class ManifestGenerator {
        /// <summary>
        /// Each argument is stored exactly as given, with no validation or defaulting. Note the
        /// renaming: applicationVersion becomes the software field, bootloaderVersion becomes
        /// target, and framingMethod becomes networkFraming.
        /// </summary>
        public ISP.ManifestRecord BuildManifest(ManifestRecord.SoftwareInformation applicationVersion,
                                                ManifestRecord.SerialPortSettings communicationSettings,
                                                ManifestRecord.TargetInformation bootloaderVersion,
                                                ManifestRecord.CanSettings canSettings,
                                                ManifestRecord.I2CSettings i2cSettings,
                                                ManifestRecord.BluetoothServerSettings bluetoothSettings,
                                                ManifestRecord.CommunicationMode communicationMode,
                                                ManifestRecord.FileFormat fileFormat,
                                                ManifestRecord.NetworkFraming framingMethod,
                                                ManifestRecord.FillPattern fillPattern) {
            ManifestRecord theBuiltManifest = new ManifestRecord {
                communicationMode = communicationMode,
                communications = communicationSettings,
                canSettings = canSettings,
                i2CSettings = i2cSettings,
                software = applicationVersion,
                target = bootloaderVersion,
                fileFormat = fileFormat,
                networkFraming = framingMethod,
                fillPattern = fillPattern,
                bluetoothServerSettings = bluetoothSettings
            };
            return theBuiltManifest;
        }

        /// <summary>
        /// major, minor and build fill the bootloader version fields, not the application version.
        /// The application version is built separately by BuildSoftwareVersion. targetId and
        /// hardwareRev are copied alongside them unchanged.
        /// </summary>
        public ManifestRecord.TargetInformation BuildTargetInformation(uint major,
                                                                                 uint minor,
                                                                                 uint build,
                                                                                 uint targetId,
                                                                                 uint hardwareRev) {
            ManifestRecord.TargetInformation bootloaderVersion = new ManifestRecord.TargetInformation {
                bootloaderBuild = build,
                bootloaderVersionMinor = minor,
                bootloaderVersionMajor = major,
                targetID = targetId,
                hardwareRevision = hardwareRev
            };
            return bootloaderVersion;
        }

        /// <summary>
        /// Only the major, minor and build numbers are set. The result is meant for BuildManifest's
        /// applicationVersion parameter.
        /// </summary>
        public ManifestRecord.SoftwareInformation BuildSoftwareVersion(uint major,
                                                                                 uint minor,
                                                                                 uint build) {
            ManifestRecord.SoftwareInformation softwareVersion = new ManifestRecord.SoftwareInformation {
                build = build,
                softwareVersionMinor = minor,
                softwareVersionMajor = major
            };
            return softwareVersion;
        }
        /// <summary>
        /// maxPayloadSize is stored as maxDataBytes. Baud, data bits, stop bits and parity are kept
        /// as the enum values passed in and are not checked against each other.
        /// </summary>
        public ManifestRecord.SerialPortSettings BuildCommunicationSettings(uint maxPayloadSize,
                                                                                      ManifestRecord.BaudRates baud,
                                                                                      ManifestRecord.DataBits dataBits,
                                                                                      ManifestRecord.StopBits stopBits,
                                                                                      ManifestRecord.Parity parity) {
            ManifestRecord.SerialPortSettings comSettings = new ManifestRecord.SerialPortSettings {
                baudRate = baud,
                dataBits = dataBits,
                maxDataBytes = maxPayloadSize,
                stopBits = stopBits,
                parity = parity
            };
            return comSettings;
        }

        /// <summary>
        /// canAddress is stored as the destination field, and the frame type is copied unchanged.
        /// </summary>
        public ManifestRecord.CanSettings BuildCanSettings(ManifestRecord.CanBaudRates canBaudRate,
                                                                    uint canAddress,
                                                                    ManifestRecord.CanFrameType canFrameType) {
            ManifestRecord.CanSettings theManifestCanSettings = new ManifestRecord.CanSettings {
                frameType = canFrameType,
                destination = canAddress,
                canBaudRate = canBaudRate
            };
            return theManifestCanSettings;
        }
        public ManifestRecord.I2CSettings BuildI2BusSettings(string theI2CBusSlaveAddress) {
            // Convert.ToUInt32(string) parses decimal text using the current culture, so "80"
            // gives 80, not 0x80. A null string gives 0, non-numeric text throws FormatException,
            // and a negative value or one above uint.MaxValue throws OverflowException.
            ManifestRecord.I2CSettings theManifestI2CBusSettings = new ManifestRecord.I2CSettings {
                slaveAddress = Convert.ToUInt32(theI2CBusSlaveAddress)
            };
            return theManifestI2CBusSettings;
        }

        /// <summary>
        /// Sets both the pairing key and the destination. The key string is stored as passed, with
        /// no length or format check.
        /// </summary>
        public ManifestRecord.BluetoothServerSettings BuildBlueToothSettings(string paringKey,
                                                                             uint destination) {
            ManifestRecord.BluetoothServerSettings theManifestBluetoothSettings = new ManifestRecord.BluetoothServerSettings {
                pairingKey = paringKey,
                destination = destination
            };
            return theManifestBluetoothSettings;
        }

        /// <summary>
        /// Sets only pairingKey and leaves destination at its default value. Use the overload above
        /// when the destination matters.
        /// </summary>
        public ManifestRecord.BluetoothServerSettings BuildBluetoothSettings(string theBluetoothPin) {
            return new ManifestRecord.BluetoothServerSettings {pairingKey = theBluetoothPin};
        }
    }
}
