/*
 * Writes a SettingsModel to an XML file and reads it back with XmlSerializer; InputFile and
 * OutputFile are not stored in the file.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace FirmwareEncryptor.Model
{
    public static class SettingsModelSerializer
    {
        /// <summary>
        /// Returns false instead of throwing on any failure. An existing file is first made
        /// writable and deleted, so OpenOrCreate starts from an empty file and a shorter document
        /// cannot leave old bytes after its end.
        /// </summary>
        public static bool Serialize(string filePath, SettingsModel settingsModel)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.SetAttributes(filePath, File.GetAttributes(filePath) & ~FileAttributes.ReadOnly);
                    File.Delete(filePath);
                }
                XmlSerializer serializer = new XmlSerializer(typeof(SettingsModel));
                FileStream file = new FileStream(filePath, FileMode.OpenOrCreate);
                serializer.Serialize(file, settingsModel);
                file.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// Unlike Serialize, this lets errors propagate, so a missing file or malformed XML throws.
        /// </summary>
        public static SettingsModel Deserializer(string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(SettingsModel));
            FileStream file = new FileStream(filePath, FileMode.Open);
            SettingsModel sm = serializer.Deserialize(file) as SettingsModel;
            file.Close();
            return sm;
        }

    }
}
