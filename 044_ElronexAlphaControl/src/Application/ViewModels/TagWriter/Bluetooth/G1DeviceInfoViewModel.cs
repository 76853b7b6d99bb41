/*
 * Device view that exposes the DeviceInfo given at construction as the read-only Info property.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth
{
    /// <summary>
    /// Class G1DeviceInfoViewModel
    /// </summary>
    public class G1DeviceInfoViewModel : IG1DeviceViewModel
    {
        private readonly DeviceInfo _info;

        public DeviceInfo Info => _info;

        public G1DeviceInfoViewModel(DeviceInfo info)
        {
            _info = info;
        }
    }
}
