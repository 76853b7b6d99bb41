/*
 * Typed wrapper over the .NET settings store for the Link program's per-user preferences. Each
 * property reads and writes a user-scoped value under a key equal to its own name. When nothing
 * has been stored yet, the property returns the default string in its attribute, converted to the
 * property's type. Every caller shares the one instance exposed by Default, and changes stay in
 * memory until Save is called on that instance.
 */
using System.Configuration;
using Nevron.UI.WinForm.Controls;

namespace Elronex.Link.Properties
{
    /// <summary>
    /// The user's Link settings (language, data folder, fonts, frame, download choices), kept per
    /// user by the .NET settings store.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that reads and writes from several threads are
        /// serialized. The one wrapped instance is created when the class is first used and is then
        /// shared by every caller.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Callers reach the settings only through this instance. Edits made through it are written
        /// to the user's settings file when Save is called on it.
        /// </summary>
        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>Culture name such as "de-DE"; empty follows the installed UI culture.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DesiredCulture
        {
            // The indexer key must equal the property name, and the cast must match the declared
            // type. A mismatch fails at run time, not at compile time.
            get { return (string)this["DesiredCulture"]; }
            set { this["DesiredCulture"] = value; }
        }

        /// <summary>
        /// An empty default means no folder has been chosen yet.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string DefaultDirectory
        {
            get { return (string)this["DefaultDirectory"]; }
            set { this["DefaultDirectory"] = value; }
        }

        /// <summary>
        /// Reads 0 until a serial number is stored.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int LastSerialNumber
        {
            get { return (int)this["LastSerialNumber"]; }
            set { this["LastSerialNumber"] = value; }
        }

        /// <summary>
        /// The string "True" in the attribute is converted to a bool when nothing is stored, so a
        /// fresh user profile reads true here.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool VirginRun
        {
            get { return (bool)this["VirginRun"]; }
            set { this["VirginRun"] = value; }
        }

        /// <summary>Font family the user chose; a value starting with "XXXX" means none.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("XXXX")]
        public string CustomFont
        {
            get { return (string)this["CustomFont"]; }
            set { this["CustomFont"] = value; }
        }

        /// <summary>
        /// The default "8.25" is converted to a float, so 8.25 points is used when nothing is
        /// stored.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("8.25")]
        public float CustomFontPoints
        {
            get { return (float)this["CustomFontPoints"]; }
            set { this["CustomFontPoints"] = value; }
        }

        /// <summary>
        /// The default is the enum member name "VistaPlus", which is converted to PredefinedFrame
        /// on first read.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("VistaPlus")]
        public PredefinedFrame FrameAppearance
        {
            get { return (PredefinedFrame)this["FrameAppearance"]; }
            set { this["FrameAppearance"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("10")]
        public int StartTabFontSizePoints
        {
            get { return (int)this["StartTabFontSizePoints"]; }
            set { this["StartTabFontSizePoints"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool GetPeriodic
        {
            get { return (bool)this["GetPeriodic"]; }
            set { this["GetPeriodic"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool GetSession
        {
            get { return (bool)this["GetSession"]; }
            set { this["GetSession"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool AutomaticShowReport
        {
            get { return (bool)this["AutomaticShowReport"]; }
            set { this["AutomaticShowReport"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool AutomaticTimeUpdate
        {
            get { return (bool)this["AutomaticTimeUpdate"]; }
            set { this["AutomaticTimeUpdate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowFirstUseWizardAtStartup
        {
            get { return (bool)this["ShowFirstUseWizardAtStartup"]; }
            set { this["ShowFirstUseWizardAtStartup"] = value; }
        }
    }
}
