/*
 * Hosts one CloudServiceEditViewModel as its only child item, passes cloud service data to every
 * child that accepts it, and tears the children down on disposal. The constructor adds the child,
 * gives it the data, then activates it, so the child already holds its data when activation runs.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Elronex.Library;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.Cloud
{
    public class CloudServiceEditConductor : EditChildViewModelBase, INavigationConductor, ICloudServiceEditViewModel, ICloudServicePageViewModel
    {
        [ImportingConstructor]
        public CloudServiceEditConductor(IEventAggregator messenger, IServiceLocator serviceLocator, ICloudServiceViewModel cloudService) : base(serviceLocator)
        {
            Items.Add(new CloudServiceEditViewModel(messenger, serviceLocator));
            SetData(cloudService);
            ActivateItem(Items[0]);
        }

        public void SetData(ICloudServiceViewModel cloudService)
        {
            Items.OfType<ICloudServicePageViewModel>().ForEach(item => item.SetData(cloudService));
        }

        public override void Dispose(bool disposing, ref bool disposed)
        {
            if (!disposed)
            {
                // Only CloudServiceEditViewModel children are reset, and this happens before any
                // disposable child is disposed.
                Items.OfType<CloudServiceEditViewModel>().ForEach(item => item.Reset());
                Items.OfType<System.IDisposable>().ForEach(item => item.Dispose());
            }

            base.Dispose(disposing, ref disposed);
        }
    }
}
