/*
 * Builds an SLS tag writer device view model from a blockable device locator factory.
 */
using Elronex.AlphaControl.Domain.AlphaService;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls
{
    public interface ISlsTagWriterDeviceViewModelFactory
    {
        ISlsTagWriterDeviceViewModel GetViewModel(IBlockableDeviceLocatorFactory deviceLocatorFactory);
    }
}
