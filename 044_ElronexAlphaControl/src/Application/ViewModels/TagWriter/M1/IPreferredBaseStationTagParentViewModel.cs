/*
 * Callback for resetting the preferred base station, implemented by a host.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IPreferredBaseStationTagParentViewModel
    {
        void ResetPreferredBasestation();
    }
}
