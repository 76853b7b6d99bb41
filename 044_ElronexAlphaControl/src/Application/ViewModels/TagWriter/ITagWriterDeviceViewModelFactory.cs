/*
 * Creates a tag writer device view model from a device locator factory.
 */
using Elronex.AlphaControl.Domain.AlphaService;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter
{
    public interface ITagWriterDeviceViewModelFactory
    {
        ITagWriterDeviceViewModel GetViewModel(IBlockableDeviceLocatorFactory deviceLocatorFactory);
    }
}
