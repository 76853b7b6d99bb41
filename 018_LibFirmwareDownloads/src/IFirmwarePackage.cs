using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace Lib.FirmwareDownloads
{
    /// <summary>
    /// Firmware part with additional metadata
    /// </summary>
    public interface IFirmwarePackage : INotifyPropertyChanged
    {
        /// <summary>
        /// Configures if the package is locally available, means no internet connection is needed
        /// </summary>
        bool LocallyAvailable { get; }

        /// <summary>
        /// all firmware parts
        /// </summary>
        IEnumerable<IFirmwarePart> Parts { get; }

        /// <summary>
        /// The type of firmware package
        /// </summary>
        FirmwareType Type { get; }

        /// <summary>
        /// The base path for the package, only available on local packages
        /// </summary>
        string BasePath { get; }

        /// <summary>
        /// The version of the package
        /// </summary>
        Version Version { get; }

        /// <summary>
        /// The description of the package
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The time the package was published
        /// </summary>
        DateTime TimePublished { get; }

        /// <summary>
        /// Switches the culture the Description is retrieved in to the culture specified
        /// </summary>
        /// <param name="info">Culture information to switch to, CultureInfo.LCID is used for main culture comparison, 
        /// if that fails uses CultureInfo.ThreeLetterWindowsLanguageName for a language only comparison</param>
        void SwitchCulture(CultureInfo info);
    }
}
