/*
 * Declares a firmware manager and the package contract it returns. The manager lists local and
 * remote packages, gets the latest package of each, fetches one or all available packages with
 * blocking calls, and adds a package from a path. A package exposes its base path, description,
 * local availability, firmware list, build time and version, and raises property change
 * notifications.
 */
namespace Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;

    public interface IFirmwareManager
    {
        IFirmwarePackage GetLatestRemoteFirmware();

        IFirmwarePackage GetLatestLocalPackage();

        IEnumerable<IFirmwarePackage> GetLocalFirmwareList();
        IEnumerable<IFirmwarePackage> GetRemoteFirmwareList();

        IEnumerable<IFirmwarePackage> GetAllAvailableFirmwareListBlocking();

        IFirmwarePackage GetPackageBlocking( IFirmwarePackage package );

        IFirmwarePackage AddPackage( string path );
    }

    public interface IFirmwarePackage : INotifyPropertyChanged
    {
        void SwitchCulture(CultureInfo info);

        string BasePath { get; }
        string Description { get; }

        bool LocallyAvailable { get; }

        IList<FirmwarePackage.IPackageFirmware> Firmwares { get; }

        DateTime BuildTime { get; }
        Version Version { get; }
    }

}
