/*
 * Tag details contract that is also told whether a tag is available.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IPersonnelTagViewModel : IM1TagDetailsViewModel
    {
        void DeviceStateChanged(bool isTagAvailable);
    }
}
