/*
 * Hosts one telemetry filter editor as its only child screen. The constructor creates the editor,
 * makes itself the navigator of every child that accepts one, and activates the editor, so it is
 * live as soon as the host exists.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.AlphaControl.Foundation.CaliburnMicro;
using Elronex.AlphaControl.Presentation.Views.Telemetry;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.A2.Core.Telemetry;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    [View(ViewType = typeof(TelemetryFilterEditView))]
    public class TelemetryFilterEditConductor : TelemetryEditChildViewModel, IFilterEditViewModel, INavigationChild
    {
        [ImportingConstructor]
        public TelemetryFilterEditConductor(IServiceLocator serviceLocator, ITelemetryService telemetryService)
            : base(serviceLocator, telemetryService)
        {
            Items.Add(new TelemetryFilterEditViewModel(serviceLocator, telemetryService));
            // The editor's NavigateBack calls Navigator.Back(this), so it returns through this
            // host.
            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);
            ActivateItem(Items[0]);
        }

        #region Navigation

        public bool CanNavigateTo
        {
            get { return true; }
        }

        public INavigationConductor Navigator { get; set; }

        #endregion
    }
}
