/*
 * Holds the names FirmwareCreator writes and FirmwareExtractor, FirmwareLoader and FirmwarePackage
 * read back. Changing a value stops older packages from loading.
 */
namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Static values for the firmware
    /// </summary>
    internal static class FirmwareValues
    {
        internal const string PACKAGE_NAME = "G1Firmwares";
        internal const string FIRMWARE_DIRECTORY = "Firmware";
        internal const string LOCALIZATION_DIRECTORY = "Localized";

        /// <summary>
        /// Loaders pick a part by EndsWith on these names, so no name may be a suffix of another.
        /// </summary>
        internal const string POWER_MODULE_FILE = "PM.srec";
        internal const string CONTROL_MODULE_FILE = "CM.srec";
        internal const string CONTROL_MODULE_GRAPHICS_FILE = "CM_Grpahics.srec";
        internal const string SECOND_STAGE_MODULE_FILE = "SSM.srec";
        internal const string TIC_MODULE_FILE = "TIC.srec";
        internal const string TIC_MODULE_DATA_FILE = "TIC_Data.srec";

        internal const string XML_FILE_NAME = "Description.xml";
        internal const string ROOT_XML_NAME = "FirmwarePackage";
        internal const string NAME_XML_NAME = "Name";
        internal const string DESCRIPTION_XML_NAME = "Description";
        internal const string TIME_PUBLISHED_XML_NAME = "TimePublished";
        internal const string VERSION_XML_NAME = "Version";
        internal const string FIRMWARE_TYPE_XML_NAME = "FirmwareType";
    }
}
