/*
 * Holds every option the encryptor uses: file paths, key, fill pattern, version numbers and
 * communication settings. SettingsModelSerializer saves and loads it as XML, and
 * FirmwareEncryptionUtils reads it to encrypt and to build the manifest. Each version string and
 * its three numeric parts are two views of the same values; setting the string overwrites the
 * parts. IsValidForEncryption and IsValidForSaving check which fields must be set for each
 * purpose.
 */
using System;
using System.ComponentModel;
using System.Text;
using ISP;
using System.Xml.Serialization;
using System.Globalization;
namespace FirmwareEncryptor.Model
{
    [Serializable]
    public class SettingsModel
    {
        /// <summary>
        /// These defaults leave every communication option unset, so both validity checks return
        /// false until a connection mode and its required settings are chosen. Setting the two
        /// version strings to "0.0.0" sets all six version parts to 0.
        /// </summary>
        public SettingsModel()
        {
            FillPattern = ManifestRecord.FillPattern.FILL_PATTERN_UNSET;
            BluetoothPairingKey = 0;
            HardwareRevision = 0;
            FileFormat = ManifestRecord.FileFormat.FILE_FORMAT_UNSET;
            NetworkFraming = ManifestRecord.NetworkFraming.FRAMING_UNSET;
            TargetId = 0;
            ApplicationVersion = "0.0.0";
            BootLoaderVersion = "0.0.0";
            MaxDataBytes = 128;
            CanFrameType = ManifestRecord.CanFrameType.INIT_TYPE_EX;
            StopBits = ManifestRecord.StopBits.STOP_BITS_UNSET;
            Parity = ManifestRecord.Parity.PARITY_UNSET;
            DataBits = ManifestRecord.DataBits.DATA_BITS_UNSET;
            CanBaudRate = ManifestRecord.CanBaudRates.BAUD_RATE_UNSET;
            BaudRate = ManifestRecord.BaudRates.BAUD_UNSET;
            ConnectionMode = ManifestRecord.CommunicationMode.COMM_UNSET;
            InputFile = string.Empty;
            OutputFile = string.Empty;
            EncryptionKey = "00";
            BluetoothDestinationAddress = 0;
            CanDestination = 0;
            I2CBusSlaveAddress = 0;
            TrimWhitespaceRecords = true;
        }
        /// <summary>
        /// XmlIgnore keeps the input and output paths out of saved settings, so a model loaded from
        /// XML has them empty until they are set again.
        /// </summary>
        [XmlIgnore]
        public string InputFile { get; set; }

        [XmlIgnore]
        public string OutputFile { get; set; }

        /// <summary>
        /// Hex digits, optionally separated by spaces; FirmwareEncryptionUtils turns each pair of
        /// digits into one key byte.
        /// </summary>
        public string EncryptionKey { get; set; }

        public ManifestRecord.CommunicationMode ConnectionMode { get; set; }

        public ManifestRecord.BaudRates BaudRate { get; set; }

        public ManifestRecord.CanBaudRates CanBaudRate { get; set; }

        public ManifestRecord.DataBits DataBits { get; set; }

        public ManifestRecord.Parity Parity { get; set; }

        public ManifestRecord.StopBits StopBits { get; set; }

        public ManifestRecord.CanFrameType CanFrameType { get; set; }

        public ushort CanDestination { get; set; }

        /// <summary>
        /// Carried into the manifest's serial port settings as maxDataBytes.
        /// </summary>
        public ushort MaxDataBytes { get; set; }

        public uint TargetId { get; set; }

        public ManifestRecord.NetworkFraming NetworkFraming { get; set; }

        /// <summary>
        /// This value is what goes into the manifest. The encryption path picks RAW or SREC by
        /// inspecting the input file, not by reading this property.
        /// </summary>
        public ManifestRecord.FileFormat FileFormat { get; set; }

        public uint HardwareRevision { get; set; }

        public uint BluetoothPairingKey { get; set; }

        public uint BluetoothDestinationAddress { get; set; }

        public uint I2CBusSlaveAddress { get; set; }

        public ManifestRecord.FillPattern FillPattern { get; set; }

        public uint BootLoaderVersionMajor { get; set; }

        public uint BootLoaderVersionMinor { get; set; }

        public ushort BootLoaderVersionBuildNumber { get; set; }

        public uint ApplicationVersionMajor { get; set; }

        public uint ApplicationVersionMinor { get; set; }

        public ushort ApplicationVersionBuildNumber { get; set; }

        /// <summary>
        /// With DefaultValue(true), XmlSerializer leaves the element out when the value is true,
        /// and a file without the element keeps the constructor's true.
        /// </summary>
        [DefaultValue(true)]

        public bool TrimWhitespaceRecords { get; set; }

        /// <summary>
        /// The getter joins the three parts, so 1, 2 and 300 give "1.2.300". The setter needs
        /// dot-separated parts at indexes 0 to 2: fewer parts throw IndexOutOfRangeException, and
        /// extra parts are ignored. A major or minor part above 255 throws OverflowException,
        /// because both are parsed as bytes.
        /// </summary>
        public string ApplicationVersion
        {
            get
            {
                return ApplicationVersionMajor + "." + ApplicationVersionMinor + "." + ApplicationVersionBuildNumber;
            }
            set
            {
                var versions = value.Split('.');
                ApplicationVersionMajor = byte.Parse(versions[0], NumberStyles.Integer, CultureInfo.InvariantCulture);
                ApplicationVersionMinor = byte.Parse(versions[1], NumberStyles.Integer, CultureInfo.InvariantCulture);
                ApplicationVersionBuildNumber = ushort.Parse(versions[2], NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
        }
        /// <summary>
        /// Same parsing as ApplicationVersion, so "2.5.1024" sets major 2, minor 5 and build 1024.
        /// </summary>
        public string BootLoaderVersion
        {
            get
            {
                return BootLoaderVersionMajor + "." + BootLoaderVersionMinor + "." + BootLoaderVersionBuildNumber;
            }
            set
            {
                var versions = value.Split('.');
                BootLoaderVersionMajor = byte.Parse(versions[0], NumberStyles.Integer, CultureInfo.InvariantCulture);
                BootLoaderVersionMinor = byte.Parse(versions[1], NumberStyles.Integer, CultureInfo.InvariantCulture);
                BootLoaderVersionBuildNumber = ushort.Parse(versions[2], NumberStyles.Integer, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Produces a multi-line dump grouped by topic, with each version shown both as a string
        /// and as its separate parts.
        /// </summary>
        public override string ToString()
        {
            var sb =  new StringBuilder();
            sb.AppendLine("----------------- Settings Model ------------------------");
            sb.AppendLine("Files Paths:");
            sb.AppendLine("\t" + "Input File:" + InputFile);
            sb.AppendLine("\t\t" + "Input File Format:" + FileFormat);
            sb.AppendLine("\t" + "Output File:" + OutputFile);
            sb.AppendLine("Encryption Options:");
            sb.AppendLine("\t" + "Fill Pattern:" + FillPattern);
            sb.AppendLine("\t" + "Encryption Key:" + EncryptionKey);
            sb.AppendLine("Software Versions and Hardware Revisions:");
            sb.AppendLine("\t" + "Application Version:" + ApplicationVersion);
            sb.AppendLine("\t\t" + "App Major Version:" + ApplicationVersionMajor);
            sb.AppendLine("\t\t" + "App Minor Version:" + ApplicationVersionMinor);
            sb.AppendLine("\t\t" + "App Build Number:" + ApplicationVersionBuildNumber);
            sb.AppendLine("\t" + "BootLoader Version:" + BootLoaderVersion);
            sb.AppendLine("\t\t" + "Boot Major Version:" + BootLoaderVersionMajor);
            sb.AppendLine("\t\t" + "Boot Minor Version:" + BootLoaderVersionMinor);
            sb.AppendLine("\t\t" + "Boot Build Number:" + BootLoaderVersionBuildNumber);
            sb.AppendLine("\t" + "Hardware Revision:" + HardwareRevision);
            sb.AppendLine("Target Information:");
            sb.AppendLine("\t" + "Target Id:" + TargetId);
            sb.AppendLine("\t" + "Max Data Bytes (Payload):" + MaxDataBytes);
            sb.AppendLine("Communications Information:");
            sb.AppendLine("\t" + "Connection Mode:" + ConnectionMode);
            sb.AppendLine("\t" + "Network Framing:" + NetworkFraming);
            sb.AppendLine("\t" + "Baud Rate:" + BaudRate);
            sb.AppendLine("\t" + "Data Bits:" + DataBits);
            sb.AppendLine("\t" + "Stop Bits:" + StopBits);
            sb.AppendLine("\t" + "Parity:" + Parity);
            sb.AppendLine("\t" + "Bluetooth Pairing Key:" + BluetoothPairingKey);
            sb.AppendLine("\t" + "Bluetooth Destination Address:" + BluetoothDestinationAddress);
            sb.AppendLine("\t" + "CAN Frame Type:" + CanFrameType);
            sb.AppendLine("\t" + "CAN Baud Rate:" + CanBaudRate);
            sb.AppendLine("\t" + "CAN Destination:" + CanDestination);
            sb.AppendLine("\t" + "Trim Whitespace Records:" + TrimWhitespaceRecords);
            sb.AppendLine("---------------------------------------------------------");
            return sb.ToString();
        }
        
        /// <summary>
        /// Requires a set file format, a valid communication mode and non-blank input and output
        /// paths; it does not check whether the files exist.
        /// </summary>
        public bool IsValidForEncryption()
        {
            return FileFormat != ManifestRecord.FileFormat.FILE_FORMAT_UNSET && IsCommunicationsModeValid()
                && !string.IsNullOrWhiteSpace(OutputFile) && !string.IsNullOrWhiteSpace(InputFile);
        }

        /// <summary>
        /// Only the communication settings are checked. The paths are never saved, and the file
        /// format may still be unset.
        /// </summary>
        public bool IsValidForSaving()
        {
            return IsCommunicationsModeValid();
        }
        /// <summary>
        /// Each mode needs a different set of fields. Bluetooth client and USB HID need only
        /// framing. Serial port needs framing, baud rate, data bits, stop bits and parity. IrDA
        /// needs framing and baud rate, and CAN bus needs only its CAN baud rate. COMM_UNSET and
        /// any other mode return false.
        /// </summary>
        private bool IsCommunicationsModeValid()
        {
            switch (ConnectionMode)
            {
                case ManifestRecord.CommunicationMode.BT_CLIENT: 
                case ManifestRecord.CommunicationMode.HID_USB:
                    {
                        return NetworkFraming != ManifestRecord.NetworkFraming.FRAMING_UNSET;
                    }
                case ManifestRecord.CommunicationMode.SERIAL_PORT:
                    {
                        return NetworkFraming != ManifestRecord.NetworkFraming.FRAMING_UNSET
                            && StopBits != ManifestRecord.StopBits.STOP_BITS_UNSET
                            && Parity != ManifestRecord.Parity.PARITY_UNSET 
                            && DataBits != ManifestRecord.DataBits.DATA_BITS_UNSET
                            && BaudRate != ManifestRecord.BaudRates.BAUD_UNSET;
                    }
                case ManifestRecord.CommunicationMode.IRDA:
                    {
                        return NetworkFraming != ManifestRecord.NetworkFraming.FRAMING_UNSET
                            && BaudRate != ManifestRecord.BaudRates.BAUD_UNSET;
                    }
                case ManifestRecord.CommunicationMode.CAN_BUS:
                    {
                        return CanBaudRate != ManifestRecord.CanBaudRates.BAUD_RATE_UNSET;
                    }
                default:
                    {
                        return false;
                    }
            }
        }
    }
}
