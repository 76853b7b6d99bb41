/*
 * Hosts the pressure editor for a single ICM and writes the edited cylinder pressure back to the
 * ICM and out on the service bus. The constructor points every navigation child at this conductor,
 * loads the ICM's cylinder pressures into the edit view model in psi, and activates the first
 * item. Only an ICM that qualifies in SetData becomes CurrentIcm; for any other, ApplyData does
 * nothing.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.A2.Core.Telemetry;
using Elronex.AlphaControl.Domain.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;
using Elronex.Library.Rules;
using Elronex.Library.Measures;
using Elronex.AlphaService.Telemetry.Devices;
using Elronex.AlphaService.Telemetry.Devices.Handhelds;
using Elronex.AlphaService.Telemetry.Devices.Peripherals;
using Elronex.AlphaService.Telemetry.Messages;
using Elronex.AlphaService.Telemetry.Messages.Errors;
using Elronex.AlphaService.Telemetry.Messages.MessageComponents;
using Elronex.AlphaService.Telemetry.PocoData;
using Elronex.ServiceBus;
using Elronex.ServiceBus.Proxies;
using Elronex.Library.Exceptions;

namespace Elronex.AlphaControl.Application.ViewModels.Telemetry
{
    public class TelemetryIcmEditPressureConductor : TelemetryTeamEditBaseConductor, ITelemetryIcmEditPressureConductor
    {
        public IIcm CurrentIcm { get; private set; }

        [ImportingConstructor]
        public TelemetryIcmEditPressureConductor(
            ITelemetryConductorFactory conductorFactory,
            IServiceLocator serviceLocator,
            ITelemetryService telemetryService,
            IIcm icm
            )
            : base(conductorFactory, serviceLocator, telemetryService)
        {
            // This runs before SetData and ActivateItem, so children can already call Back or
            // Accept on this conductor. Items[0] must exist, or the indexing below throws.
            base.Items.OfType<INavigationChild>().ForEach(item => item.Navigator = this);
            SetData(icm);

            ActivateItem(Items[0]);
        }

        public bool CanNavigateTo => true;
        public INavigationConductor Navigator { get; set; }

        public void SetData(IIcm icm)
        {
            // An ICM without a cylinder, or whose breathing start has not been recognized, is left
            // alone: CurrentIcm stays null and the editor keeps its earlier values.
            if (!icm.Peripherals.Any<ICylinder>() || !icm.StartBreathingRecognizedAt.HasValue)
                return;

            // Only virtual ICMs, and AlphaScouts with HasLostLink or
            // IsCompanionWithManuallyAttachedCylinder set, are loaded for editing.
            if (icm is IVirtualIcm || (icm is IAlphaScout && (icm.HasLostLink || (icm as IAlphaScout).IsCompanionWithManuallyAttachedCylinder)))
            {
                CurrentIcm = icm;

                PressureScale pressureUnits = PressureScale.Psi;
                // Source and target scale are both psi, so the conversion leaves the value
                // unchanged and only rounds it; for example, 4496.7 psi becomes 4497.
                int maxPressure = (int)Math.Round(Pressure.FromPsi(icm.Peripherals.FirstOfTypeOrNull<ICylinder>().MaxPressure.Psi).To(pressureUnits));
                int currentPressure = (int)Math.Round(Pressure.FromPsi(icm.Peripherals.FirstOfTypeOrNull<ICylinder>().CurrentPressure.Psi).To(pressureUnits));
                Items.OfType<ITelemetryEditPressureViewModel>().ForEach(item => item.SetData(currentPressure, maxPressure, pressureUnits, string.Empty));
            }
        }

        public override void ApplyData()
        {
            // When there is no qualifying ICM, and also when the editor returns no value, the
            // method returns before base.ApplyData runs.
            if (CurrentIcm == null) return;

            using (_telemetryService.WriteLock.Acquire())
            {
                var editPressureViewModel = Items.FirstOfTypeOrNull<ITelemetryEditPressureViewModel>();
                if (editPressureViewModel != null)
                {
                    // get data from viewmodel
                    PressureScale pressureUnits = PressureScale.Psi;
                    int? currentPressure;
                    editPressureViewModel.GetData(out currentPressure, pressureUnits);
                    if (!currentPressure.HasValue)
                        return;

                    using (var serviceBus = _telemetryService.CreateServiceBus("personEdit"))
                    {
                        // The local cylinder is updated first, and the command then carries the
                        // value read back from it, so the pressure sent matches what this client
                        // now holds. The write lock is held across both steps.
                        CurrentIcm.Peripherals.FirstOfTypeOrNull<ICylinder>().CurrentPressure.Psi = Pressure.From(pressureUnits, currentPressure.Value).Psi;

                        serviceBus.Send(new CommandIcmChangePressure()
                        {
                            Id = CurrentIcm.Id,
                            current_pressure_psi = CurrentIcm.Peripherals.FirstOfTypeOrNull<ICylinder>().CurrentPressure.Psi
                        });
                    }
                }
            }

            base.ApplyData();
        }

        void IViewModelBase.NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            base.NotifyOfPropertyChange(property);
        }
    }
}
