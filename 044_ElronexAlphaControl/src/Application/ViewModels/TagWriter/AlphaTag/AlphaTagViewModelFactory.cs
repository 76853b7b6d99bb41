/*
 * Builds an AlphaTagViewModel for the given locator factory, taking the principal, messenger and
 * all sub-view-models from the IoC container.
 */
using Caliburn.Micro;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    public class AlphaTagViewModelFactory : ITagWriterDeviceViewModelFactory
    {
        public ITagWriterDeviceViewModel GetViewModel(IBlockableDeviceLocatorFactory deviceLocatorFactory)
        {
            return new AlphaTagViewModel(IoC.Get<IAppPrincipal>(), IoC.Get<IEventAggregator>(), deviceLocatorFactory, IoC.GetAll<IAlphaTagSubViewModel>());
        }
    }
}
