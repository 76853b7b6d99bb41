/*
 * Turns a firmware image into an encrypted output file. EncryptFirmwareFile checks the input with
 * GetFileFormat. A raw binary is first converted to S-record text with 32 data bytes per line, so
 * both kinds of input reach EncryptSRecordStreamToFile. That method parses the hex key, builds a
 * manifest from the same settings and hands both to an SRecordStream, which writes the output.
 * CreateManifest is public and can also be called on its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Text;
using Binary2SRecord;
using FirmwareEncryptor.Model;
using ISP;
using SRecordEncrypter;

namespace FirmwareEncryptor
{
    public static class FirmwareEncryptionUtils
    {
        /// <summary>
        /// Checks run in order: blank name, missing file, missing or unsupported extension, then
        /// content. The first failure sets failureText and returns FILE_FORMAT_UNSET, while a
        /// result of RAW or SREC always comes with failureText null.
        /// </summary>
        public static ManifestRecord.FileFormat GetFileFormat(string fileName, out string failureText)
        {

            string[] exentions = { ".srec", ".s19", ".mot", ".bin", };
            if (string.IsNullOrWhiteSpace(fileName))
            {
                failureText = "A valid file name must be present.";
                return ManifestRecord.FileFormat.FILE_FORMAT_UNSET;
            }

            if (!File.Exists(fileName))
            {
                failureText = "The file entered does not exist.";
                return ManifestRecord.FileFormat.FILE_FORMAT_UNSET;
            }

            // Lower-casing makes the extension check case-insensitive, so "FW.S19" is accepted.
            string extensionName = Path.GetExtension(fileName).ToLower();
            if (string.IsNullOrWhiteSpace(extensionName))
            {
                failureText = "The file does not have an extension.";
                return ManifestRecord.FileFormat.FILE_FORMAT_UNSET;
            }

            if (!exentions.Contains(extensionName))
            {
                failureText = "The file does not contain a valid extension.  Valid extensions are .srec, .s19, .mot, and .bin.";
                return ManifestRecord.FileFormat.FILE_FORMAT_UNSET;
            }
            // The extension only decides whether the file is accepted. The format itself comes
            // from the first line, so a .bin file whose first line starts with 'S' is read as
            // SREC. Any exception while reading is returned in failureText rather than thrown.
            try
            {
                using (var stream = new StreamReader(fileName))
                {
                    var content = stream.ReadLine();
                    if (string.IsNullOrWhiteSpace(content))
                    {
                        failureText = "The input file has no content.";
                        return ManifestRecord.FileFormat.FILE_FORMAT_UNSET;
                    }

                    // An empty char array makes TrimStart strip whitespace, so leading spaces or
                    // tabs before the 'S' still count as S-record text.
                    if (!content.TrimStart(new char[0]).StartsWith("S"))
                    {
                        failureText = null;
                        return ManifestRecord.FileFormat.RAW;
                    }
                    failureText = null;
                    return ManifestRecord.FileFormat.SREC;
                }
            }
            catch (Exception exc)
            {
                failureText = exc.ToString();
                return ManifestRecord.FileFormat.FILE_FORMAT_UNSET;
            }
        }

        /// <summary>
        /// Only FILE_FORMAT_UNSET becomes an exception, with GetFileFormat's reason in the message.
        /// The format is taken from the file itself, while the manifest still records
        /// settingsModel.FileFormat.
        /// </summary>
        public static void EncryptFirmwareFile(SettingsModel settingsModel)
        {
            string failureText;
            var fileType = GetFileFormat(settingsModel.InputFile, out failureText);
            switch (fileType)
            {
                case ManifestRecord.FileFormat.RAW:
                    {
                        EncryptRawFirmware(settingsModel);
                    }
                    break;
                case ManifestRecord.FileFormat.SREC:
                    {
                        EncryptSRecordFirmware(settingsModel);
                    }
                    break;
                case ManifestRecord.FileFormat.FILE_FORMAT_UNSET:
                    {
                        throw new InvalidOperationException("Unable to Encrypt File -- " + failureText);
                    }
            }
        }

        private static void EncryptSRecordFirmware(SettingsModel settingsModel)
        {
            using (var reader = new StreamReader(settingsModel.InputFile))
            {
                EncryptSRecordStreamToFile(settingsModel, reader);
            }
        }

        /// <summary>
        /// The whole converted S-record text is held in memory as one string. It is then read back
        /// through an ASCII stream, so raw input goes down the same encryption path as a real
        /// S-record file.
        /// </summary>
        private static void EncryptRawFirmware(SettingsModel settingsModel)
        {
            string converter;
            using (var fileStream = File.Open(settingsModel.InputFile, FileMode.Open))
            {
                using (BinaryReader reader = new BinaryReader(fileStream))
                {
                    using (var inputReader = new RRecordEncrypter.RRecordReader(reader))
                    {
                        var sRecordConverter = new Converter(inputReader, Converter.BytesPerLine.ThirtyTwo);
                        converter = sRecordConverter.Write();
                    }
                }
            }

            using (MemoryStream stream =
                new MemoryStream(Encoding.ASCII.GetBytes(converter)))
            {
                using (var srecStream = new StreamReader(stream))
                {
                    EncryptSRecordStreamToFile(settingsModel, srecStream);
                }
            }
        }

        /// <summary>
        /// The reader, the output FileStream and the SRecordStream are nested in using blocks, so
        /// all of them are disposed even when key parsing or writing throws. FileMode.Create
        /// replaces any existing output file.
        /// </summary>
        private static void EncryptSRecordStreamToFile(SettingsModel settingsModel, StreamReader reader)
        {
            using (var inputReader = new SRecordEncrypter.SRecordReader(reader))
            {
                using (var outputFile = new FileStream(settingsModel.OutputFile, FileMode.Create, FileAccess.Write))
                {
                    var key = FormatEncryptionKey(settingsModel.EncryptionKey);
                    var manifest = CreateManifest(settingsModel);

                    using (var stream = new SRecordEncrypter.SRecordStream(key, settingsModel.FillPattern, inputReader))
                    {
                        stream.Write(outputFile, manifest);
                    }
                }
            }
        }

        /// <summary>
        /// Spaces are removed first, then each pair of hex digits becomes one byte. For example,
        /// "0A 1B" becomes "0A1B" and yields { 0x0A, 0x1B }, with stringIndex stepping 0, 2 and
        /// stopping at 4.
        /// </summary>
        private static byte[] FormatEncryptionKey(string encryptionKey)
        {
            try
            {
                encryptionKey = encryptionKey.Replace(" ", "");
                // This exception is raised inside the try, so the catch below wraps it. Callers
                // see "not a valid hex string", with this message as the InnerException.
                if (encryptionKey.Length % 2 != 0)
                {
                    throw new FormatException("The encryption key must contain an even number of hex digits.");
                }
                var result = new byte[encryptionKey.Length / 2];
                var stringIndex = 0;
                int keyIndex = 0;

                // A do-while always parses at least once. A key that is empty after removing
                // spaces therefore fails in Substring and also surfaces as the wrapped
                // FormatException.
                do
                {
                    var number = byte.Parse(encryptionKey.Substring(stringIndex, 2), NumberStyles.HexNumber);
                    System.Buffer.SetByte(result, keyIndex++, number);
                    stringIndex += 2;
                } while (stringIndex <= (encryptionKey.Length - 2));
                return result;
            }
            catch (Exception exc)
            {
                throw new FormatException("The encryption key is not a valid hex string.", exc);
            }
        }
       

        /// <summary>
        /// Each settings group is built separately and then combined. The I2C slave address and the
        /// Bluetooth pairing key are passed as decimal strings; the generator parses the address
        /// back to a number and stores the key as text.
        /// </summary>
        public static ISP.ManifestRecord CreateManifest(SettingsModel settingsModel)
        {
            var generator = new RecordBase.ManifestGenerator();
            var communicationSettings = generator.BuildCommunicationSettings(settingsModel.MaxDataBytes, settingsModel.BaudRate, settingsModel.DataBits, settingsModel.StopBits, settingsModel.Parity);
            var canSettings = generator.BuildCanSettings(settingsModel.CanBaudRate, settingsModel.CanDestination, settingsModel.CanFrameType);
            var i2cSettings = generator.BuildI2BusSettings(settingsModel.I2CBusSlaveAddress.ToString());
            var btSettings = generator.BuildBlueToothSettings(settingsModel.BluetoothPairingKey.ToString(CultureInfo.InvariantCulture), settingsModel.BluetoothDestinationAddress);
            var bootloaderVersion = generator.BuildTargetInformation(settingsModel.BootLoaderVersionMajor, settingsModel.BootLoaderVersionMinor, settingsModel.BootLoaderVersionBuildNumber, settingsModel.TargetId, settingsModel.HardwareRevision);
            var softwareVersion = generator.BuildSoftwareVersion(settingsModel.ApplicationVersionMajor, settingsModel.ApplicationVersionMinor, settingsModel.ApplicationVersionBuildNumber);

            return generator.BuildManifest(softwareVersion, communicationSettings, bootloaderVersion, canSettings, i2cSettings, btSettings,
                settingsModel.ConnectionMode, settingsModel.FileFormat, settingsModel.NetworkFraming, settingsModel.FillPattern, settingsModel.TrimWhitespaceRecords);
                    
        }
    }
}
