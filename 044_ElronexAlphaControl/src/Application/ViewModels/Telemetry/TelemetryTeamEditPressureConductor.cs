/*
 * Conducts editing of the cylinder pressure for a team's ICMs. It selects the team's activated
 * ICMs that carry a cylinder and are either virtual or AlphaScouts with a manually attached
 * cylinder or a lost link. SetData shows the lowest current and lowest maximum pressure among
 * them, converted from PSI to the air pressure gauge scale and rounded. ApplyData writes the
 * entered value to each selected ICM under the service write lock and sends a
 * CommandIcmChangePressure for each, before the base ApplyData runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Application.ViewModels.Telemetry;
using Elronex.AlphaService.Telemetry;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Measures;
using Pressure = Elronex.Library.Measures.Pressure;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryTeamEditPressureConductor : TelemetryTeamEditBaseConductor, ITelemetryTeamEditPressureConductor, INavigationChild,
                                                      IViewModelBase
    {
        public ITeam CurrentTeam { get; private set; }

        #region Constructor

        [ImportingConstructor]
        public TelemetryTeamEditPressureConductor(ITelemetryConductorFactory conductorFactory, IServiceLocator serviceLocator, ITelemetryService telemetryService, ITeam team) :
            base(conductorFactory, serviceLocator, telemetryService)
        {
            // Children get this conductor as Navigator before SetData and the first activation.
            Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);
            SetData(team);
            ActivateItem(Items[0]);
        }

        #endregion

        public bool CanNavigateTo => true;

        public INavigationConductor Navigator { get; set; }

        public void SetData(ITeam team)
        {
            CurrentTeam = team;

            var icms = GetTeamIcmsWithChangeablePressure(CurrentTeam);
            // With no eligible ICMs the pressure view model receives no data, although CurrentTeam
            // is still set.
            if (!icms.Any())
            {
                return;
            }

            var currentScale = PressureScale.AirPressureGauge;
            // Both minimums are taken independently, so they may come from different ICMs: with
            // 3000/4000 and 3500/4500 psi (current/max), the values shown are 3000 and 4000
            // converted.
            var maxPressure = (int) Math.Round(Pressure.FromPsi(icms.Min(x => x.Peripherals.FirstOfTypeOrNull<ICylinder>().MaxPressure.Psi)).To(currentScale));
            var currentPressure = (int) Math.Round(Pressure.FromPsi(icms.Min(x => x.Peripherals.FirstOfTypeOrNull<ICylinder>().CurrentPressure.Psi)).To(currentScale));

            Items.OfType<ITelemetryEditPressureViewModel>().ForEach(item => item.SetData(currentPressure, maxPressure, currentScale, team.Name ?? string.Empty));
        }

        private IEnumerable<IIcm> GetTeamIcmsWithChangeablePressure(ITeam team)
        {
            // The state test relies on the enum ordering. Because && binds tighter than ||, a
            // virtual ICM qualifies without any AlphaScout condition.
            return _telemetryService.GetIcmsOfTeam(team).Where(x => x.Peripherals.FirstOfTypeOrNull<ICylinder>() != null && x.IncidentState >= IcmIncidentState.Activated)
                .Where(x => x is IVirtualIcm || x is IAlphaScout && (((IAlphaScout) x).IsCompanionWithManuallyAttachedCylinder || x.HasLostLink));
        }

        public override void ApplyData()
        {
            using (_telemetryService.WriteLock.Acquire())
            {
                var viewModel = Items.FirstOfTypeOrNull<ITelemetryEditPressureViewModel>();
                if (viewModel != null)
                {
                    var currentScale = PressureScale.AirPressureGauge;
                    viewModel.GetData(out var pressure, currentScale);
                    if (!pressure.HasValue)
                    {
                        // Returning here leaves the lock and also skips base.ApplyData.
                        return;
                    }

                    // The ICMs are selected again at apply time, so the set may differ from the
                    // one shown by SetData.
                    var icms = GetTeamIcmsWithChangeablePressure(CurrentTeam);

                    using (var serviceBus = _telemetryService.CreateServiceBus("personEdit"))
                    {
                        foreach (var icm in icms)
                        {
                            // The entered value is converted back to PSI, and the message sends
                            // the value just stored on the cylinder.
                            icm.Peripherals.FirstOfTypeOrNull<ICylinder>().CurrentPressure.Psi = Pressure.From(currentScale, pressure.Value).Psi;
                            serviceBus.Send(new CommandIcmChangePressure
                            {
                                Id = icm.Id,
                                current_pressure_psi = icm.Peripherals.FirstOfTypeOrNull<ICylinder>().CurrentPressure.Psi
                            });
                        }
                    }
                }
            }

            base.ApplyData();
        }

        /// <summary>
        /// Explicit interface member that forwards to the base notification.
        /// </summary>
        void IViewModelBase.NotifyOfPropertyChange<TProperty>(System.Linq.Expressions.Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange(property);
        }
    }
}
