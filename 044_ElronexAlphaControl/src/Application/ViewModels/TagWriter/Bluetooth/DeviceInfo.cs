/*
 * Empty device information type held by G1DeviceInfoViewModel.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Bluetooth
{
    public class DeviceInfo
    {
    }
}
