/*
 * Builds the child view models for a pressure-editing telemetry conductor. It keeps whatever
 * children the base factory sets up and appends one pressure edit view model that shares the same
 * service locator and telemetry service.
 */
using System.ComponentModel.Composition;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.ViewModels.Base;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryEditPressureConductorFactory : TelemetryConductorBaseFactory
    {
        public TelemetryEditPressureConductorFactory(IServiceLocator serviceLocator, ITelemetryService telemetryService) : base(serviceLocator, telemetryService)
        {
        }

        protected override void SetChildViews()
        {
            base.SetChildViews();
            childViewModels.Add(new TelemetryEditPressureViewModel(serviceLocator, telemetryService));
        }
    }
}
