/*
 * Contract for choosing the firmware-switch source, with a settable Searching flag.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.FirmwareSwitch
{
    public interface IM1FirmwareSwitchSelectSourceViewModel
    {
        void HandleRegionCode();

        bool Searching { get; set; }
    }
}
