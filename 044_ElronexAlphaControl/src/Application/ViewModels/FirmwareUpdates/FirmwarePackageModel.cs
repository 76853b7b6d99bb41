/*
 * Wraps a firmware package for binding: Location raises a change notification only when the
 * assigned value differs, while FirmwarePackage is a plain property that raises none.
 */
using Lib.FirmwareDownloads;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates
{
    public class FirmwarePackageModel : PropertyChangedBase
    {
        private PackageLocation _location;

        public PackageLocation Location
        {
            get
            {
                return _location;
            }
            set
            {
                if (_location == value) return;

                _location = value;
                NotifyOfPropertyChange(() => Location);
            }
        }

        public IFirmwarePackage FirmwarePackage { get; set; }
    }
}
