using Elronex.Theme.Properties;

namespace Elronex.AlphaControl.Application.ViewModels
{
    /// <summary>
    /// Lists all actions available in the main menu.
    /// The underlying values are used to correctly disable the menu items depending on what module/screen/... is active.
    /// They must be unique.
    /// </summary>
    public enum MainMenuActionItem
    {
        /// <summary>
        /// Use this item if none of the others fits.
        /// </summary>
        Nothing = 0,
        
        /// <summary>
        /// Values step by 100 so items can be added between them; the order need not follow the
        /// numbers, as G1Rename shows.
        /// </summary>
        AlphaControl = 100,
        AlphaBase = 200,
        AlphaTagWriter = 300,
        AlphaLink = 400,
        Reports = 500,
        Replay = 600,
        Settings = 700,
        About = 800,
        G1FirmwareUpdate = 900,
        G1TagWriter = 1000,
        G1Configuration = 1100,
        G1Rename = 1300,
        G1Datalog = 1200,
        SlsConfiguration = 1400,
        CloudRegistration = 1500,

        /// <summary>
        /// Intermediate values such as 1650 and 1850 place the M1 sub-actions beside their parent
        /// items.
        /// </summary>
        M1FirmwareUpdate = 1600,
        M1FirmwareSwitch = 1650,
        M1TagWriter = 1700,
        M1Configuration = 1800,
        M1ConfigurationTransfer = 1850,
        M1Datalog = 1900,

		/// <summary>
		/// Any new item needs a value no other item uses.
		/// </summary>
		AssetTagReader = 2000
    }
}
