/*
 * Lets a cloud page receive the cloud service view model it displays.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Cloud
{
    public interface ICloudServicePageViewModel
    {
        void SetData(ICloudServiceViewModel cloudService);
    }
}
