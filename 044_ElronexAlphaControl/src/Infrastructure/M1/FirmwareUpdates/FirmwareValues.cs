/*
 * Holds the fixed names for M1 firmware packages. These are the package and directory names, the
 * firmware file names for the main, display and long range radio parts, and the element names of
 * the Info.xml descriptor.
 */
namespace Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates
{
    internal static class FirmwareValues
    {
        /// <summary>
        /// All the names are declared as compile-time string constants in one statement. Both
        /// VERSION_XML_NAME and FIRMWARE_VERSION_XML_NAME hold "Version". The long range radio file
        /// has a base name and Uk and CSMA variants.
        /// </summary>
        internal const string
            PACKAGE_NAME = "M1Firmwares",
            FIRMWARE_DIRECTORY = "Firmware",
            LOCALIZATION_DIRECTORY = "Localized",
            MAIN_APPLICATION_FILE = "ELRONEX.M1.CmMain.Application",
            MAIN_BOOTLOADER_FILE = "ELRONEX.M1.CmMain.Bootloader",
            DISPLAY_APPLICATION_FILE = "ELRONEX.M1.CmDisplay.Application",
            DISPLAY_BOOTLOADER_FILE = "ELRONEX.M1.CmDisplay.Bootloader",
            LONG_RANGE_RADIO_APPLICATION_FILE = "ELRONEX.M1.Lrr.Application",
            LONG_RANGE_RADIO_APPLICATION_FILE_UK = "ELRONEX.M1.Lrr.Application.Uk",
            LONG_RANGE_RADIO_APPLICATION_FILE_CSMA = "ELRONEX.M1.Lrr.Application.CSMA",
            XML_FILE_NAME = "Info.xml",
            ROOT_XML_NAME = "Info",
            DETAILS_XML_NAME = "Details",
            DESCRIPTION_XML_NAME = "Description",
            BUILD_TIME_XML_NAME = "BuildTime",
            VERSION_XML_NAME = "Version",
            FIRMWARE_XML_NAME = "Firmware",
            FIRMWARE_FILE_XML_NAME = "File",
            FIRMWARE_TYPE_XML_NAME = "Type",
            FIRMWARE_VERSION_XML_NAME = "Version";
    }
}
