/*
 * Assembles a ManifestRecord from its parts. Each Build method fills one nested settings object
 * from plain values, and BuildManifest combines them with the mode, file format, framing, fill
 * pattern and trim flag. The builders keep no state, so one generator can serve any number of
 * calls. FirmwareEncryptionUtils.CreateManifest calls them in turn and passes the results to
 * BuildManifest.
 */
using System;
using ISP;

namespace RecordBase
{
    public class ManifestGenerator
    {

        /// <summary>
        /// Parameter names differ from the record's fields: applicationVersion goes to software,
        /// bootloaderVersion to target, and trimWhitespaceRecords to trimEmptyRecord.
        /// </summary>
        public ManifestRecord BuildManifest(
            ManifestRecord.SoftwareInformation applicationVersion,
            ManifestRecord.SerialPortSettings communicationSettings,
            ManifestRecord.TargetInformation bootloaderVersion,
            ManifestRecord.CanSettings canSettings,
            ManifestRecord.I2CSettings i2cSettings,
            ManifestRecord.BluetoothServerSettings bluetoothSettings,
            ManifestRecord.CommunicationMode communicationMode,
            ManifestRecord.FileFormat fileFormat,
            ManifestRecord.NetworkFraming framingMethod,
            ManifestRecord.FillPattern fillPattern,
            bool trimWhitespaceRecords = true)
        {
            var manifest = new ManifestRecord
            {
                communicationMode = communicationMode,
                communications = communicationSettings,
                canSettings = canSettings,
                i2CSettings = i2cSettings,
                software = applicationVersion,
                target = bootloaderVersion,
                fileFormat = fileFormat,
                networkFraming = framingMethod,
                fillPattern = fillPattern,
                bluetoothServerSettings = bluetoothSettings,
                trimEmptyRecord = trimWhitespaceRecords
            };
            return manifest;
        }

        /// <summary>
        /// Combines the bootloader version with the target ID and hardware revision; values are
        /// stored as given, with no range check.
        /// </summary>
        public ManifestRecord.TargetInformation BuildTargetInformation(uint major, uint minor, uint build, uint targetId, uint hardwareRev)
        {
            var tInfo = new ManifestRecord.TargetInformation
            {
                bootloaderBuild = build,
                bootloaderVersionMinor = minor,
                bootloaderVersionMajor = major,
                targetID = targetId,
                hardwareRevision = hardwareRev
            };
            return tInfo;
        }

        /// <summary>
        /// Holds the application's version parts exactly as passed in.
        /// </summary>
        public ManifestRecord.SoftwareInformation BuildSoftwareVersion(uint major, uint minor, uint build)
        {
            var sInfo = new ManifestRecord.SoftwareInformation
            {
                build = build,
                softwareVersionMinor = minor,
                softwareVersionMajor = major
            };
            return sInfo;
        }

        /// <summary>
        /// Besides the serial line settings, this record also carries maxDataBytes, the payload
        /// size limit.
        /// </summary>
        public ManifestRecord.SerialPortSettings BuildCommunicationSettings(uint maxPayloadSize,
            ManifestRecord.BaudRates baud, ManifestRecord.DataBits dataBits,
            ManifestRecord.StopBits stopBits, ManifestRecord.Parity parity)
        {
            var commSettings = new ManifestRecord.SerialPortSettings
            {
                baudRate = baud,
                dataBits = dataBits,
                maxDataBytes = maxPayloadSize,
                stopBits = stopBits,
                parity = parity
            };
            return commSettings;
        }

        /// <summary>
        /// The destination is a uint here; CreateManifest passes the ushort CanDestination, which
        /// widens without loss.
        /// </summary>
        public ManifestRecord.CanSettings BuildCanSettings(ManifestRecord.CanBaudRates canBaudRate, uint canAddress, ManifestRecord.CanFrameType canFrameType)
        {
            var canSettings = new ManifestRecord.CanSettings
            {
                frameType = canFrameType,
                destination = canAddress,
                canBaudRate = canBaudRate
            };
            return canSettings;
        }

        /// <summary>
        /// The address arrives as a string and is parsed by Convert.ToUInt32 as a decimal number,
        /// so "80" gives 80. Non-numeric text throws FormatException, and a null string gives 0.
        /// </summary>
        public ManifestRecord.I2CSettings BuildI2BusSettings(string theI2CBusSlaveAddress)
        {
            var i2CSettings = new ManifestRecord.I2CSettings
            {
                slaveAddress = Convert.ToUInt32(theI2CBusSlaveAddress)
            };
            return i2CSettings;
        }

        /// <summary>
        /// Sets both the pairing key, kept as text, and the destination address.
        /// </summary>
        public ManifestRecord.BluetoothServerSettings BuildBlueToothSettings(string paringKey, uint destination)
        {
            var blueToothServerSettings = new ManifestRecord.BluetoothServerSettings
                                              {
                                                  pairingKey = paringKey,
                                                  destination = destination
                                              };
            return blueToothServerSettings;
        }

        /// <summary>
        /// Sets only the pairing key; destination keeps its default value.
        /// </summary>
        public ManifestRecord.BluetoothServerSettings BuildBluetoothSettings(string theBluetoothPin)
        {
            var blueToothServerSettings = new ManifestRecord.BluetoothServerSettings
            {
                pairingKey = theBluetoothPin
            };
            return blueToothServerSettings;
        }
        
    }
}
