/*
 * Declares settings objects for the settings library. AlphaScoutSettings holds the full field set
 * with defaults. Four empty subclasses reuse those fields and differ only in the Name given to
 * their Setting attribute.
 */
using System.Windows;
using Elronex.Library.Settings;
using Elronex.Library.Ui.Primitives;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaLink
{
    [Setting(Name="alphaScoutFactorySettings")]
    internal class ScoutFactorySettings : AlphaScoutSettings
    {
    }

    [Setting(Name="alphaScoutDefaultSettings")]
    internal class ScoutDefaultSettings : AlphaScoutSettings
    {
    }

    [Setting(Name="M7FactorySettings")]
    internal class M7FactorySettings : AlphaScoutSettings
    {
    }

    [Setting(Name="M7DefaultSettings")]
    internal class M7DefaultSettings : AlphaScoutSettings
    {
    }

    /// <summary>
    /// All four named subclasses inherit these defaults unchanged, because none of them overrides
    /// or adds a property.
    /// </summary>
    internal class AlphaScoutSettings
    {
        [Setting(DefaultValue = 150)]
        public int HighLevel { get; set; }
        [Setting(DefaultValue = 100)]
        public int MediumLevel { get; set; }
        [Setting(DefaultValue = 60)]
        public int LowLevel { get; set; }
        [Setting(DefaultValue = 71)]
        public int TemperatureAlarm { get; set; }
        [Setting(DefaultValue = 170)]
        public int CalculatePressure { get; set; }
        [Setting(DefaultValue = false)]
        public bool LastingTime { get; set; }
        [Setting(DefaultValue = false)]
        public bool AutoSleep { get; set; }
        [Setting(DefaultValue = true)]
        public bool DefaultDisplay { get; set; }
        [Setting(DefaultValue = false)]
        public bool Pairing { get; set; }
        [Setting(DefaultValue = true)]
        public bool SetTimeFromPC { get; set; }
        /// <summary>
        /// The enum default is passed as a constant, as attribute arguments must be, so a new
        /// settings object starts with LowPressure.
        /// </summary>
        [Setting(DefaultValue = AlphaLinkSettingsCylinderType.LowPressure)]
        public AlphaLinkSettingsCylinderType CylinderType { get; set; }
    }
}
