using Caliburn.Micro;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService;
using Elronex.AlphaService.Messages;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.Sls
{
    /// <summary>
    /// Makes the SLS tag writer screen for the tag writers a locator factory finds, as the AlphaLink factory does.
    /// </summary>
    public class SlsViewModelFactory : ISlsTagWriterDeviceViewModelFactory
    {
        public ISlsTagWriterDeviceViewModel GetViewModel(IBlockableDeviceLocatorFactory deviceLocatorFactory)
        {
            return new SlsViewModel(IoC.Get<IAppPrincipal>(), IoC.Get<IEventAggregator>(), Serializer.Instance, deviceLocatorFactory);
        }
    }
}
