/*
 * A license input view model whose OnSuccess publishes a UserLogoutMessage on the event aggregator
 * and does not call the base class's OnSuccess. It is exported as a non-shared MEF part, so each
 * import gets a new instance, and it is paired with SystemLicenseMinimalView.
 */
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.AlphaControl.Properties;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.SystemSettings
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(SystemLicenseMinimalViewModel))]
    [View(ViewType = typeof(Presentation.Views.SystemLicenseMinimalView))]
    public class SystemLicenseMinimalViewModel : SystemLicenseInputViewModel
    {
        protected override void OnSuccess()
        {
            ServiceLocator.Instance.Resolve<IEventAggregator>().Publish(new UserLogoutMessage());
        }
    }
}
