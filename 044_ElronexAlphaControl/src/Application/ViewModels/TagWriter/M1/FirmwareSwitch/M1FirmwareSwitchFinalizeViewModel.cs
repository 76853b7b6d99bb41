/*
 * Runs the firmware write as the last wizard step and reports how it ended. The constructor
 * resolves the M1 service bus factory and builds a firmware service factory from it. Each
 * activation creates an LRR update routine for the selected device, the owner's new region code
 * and the selected package, then runs it asynchronously. When the routine completes, UpdateResult
 * changes from its "running" text to a cancelled or passed text, and bound views are notified.
 */
using System;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.FirmwareUpdates.M1;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;
using Elronex.AlphaControl.Domain;
using Elronex.AlphaControl.Domain.AlphaService.RemoteDeviceServices;
using Elronex.AlphaControl.Domain.Scba;
using Elronex.AlphaControl.Properties;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates;
using ELRONEX.Scba.M1;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.FirmwareSwitch
{
    public class M1FirmwareSwitchFinalizeViewModel : M1WizardSubViewModelBase<IFirmwareSwitchOwner>
    {
        private readonly IM1FirmwareServiceFactory _lrrUpdateServiceFactory;
        /// <summary>
        /// Starts as the "running" text. TaskCompleted replaces it once the routine finishes.
        /// </summary>
        public String UpdateResult { get; private set; } = Resources.M1LrrUpdateRunning;
        /// <summary>
        /// Read through from the owner on each access. This is the region the updater is told to
        /// write.
        /// </summary>
        public ExtendedDeviceInfo.RegionCodeEnum NewRegionCode { get { return this.M1WizardOwner.NewRegionCode; } }
        private FirmwarePackageModel SelectedUpdate
        {
            get { return M1WizardOwner.SelectedUpdate; }
        }
        private readonly BluetoothDeviceModel selectedDevice;
        public M1FirmwareSwitchFinalizeViewModel(IM1WizardViewModelParent parent)
            :base(parent)
        {
            selectedDevice = M1WizardOwner.SelectedDevice;

            IM1ServiceBusFactory m1ServiceBusFactory = ServiceLocator.Resolve<IM1ServiceBusFactory>();
            _lrrUpdateServiceFactory = new M1FirmwareServiceFactory(m1ServiceBusFactory);
        }

        public override string Caption
        {
            get { return Resources.M1FirmwareSwitchStep5Caption; }
        }

        public override string Description
        {
            get { return CreateDescription(); }
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            this.CompleteIt();
        }

        public void NextDevice()
        {
            // Asks the owner to go back to index 1, which in the main wizard's step order is
            // source selection. The user can then pick another device.
            M1WizardOwner.NavigateBackTo(1);
        }

        private string CreateDescription()
        {
            // Upgrade names CSMA and Downgrade names TDMA as the target protocol. Any other
            // direction returns the fixed placeholder text.
            switch (M1WizardOwner.UpdateDirection)
            {
                case UpdateDirections.Upgrade:
                    return String.Format(Resources.M1FirmwareSwitchStep5Description, Resources.M1ProtocolCSMA);
                case UpdateDirections.Downgrade:
                    return String.Format(Resources.M1FirmwareSwitchStep5Description, Resources.M1ProtocolTDMA);
            }
            return "Ooops...";
        }


        /// <summary>
        /// Completed is attached before ExecuteAsync, so a routine that finishes at once still
        /// reaches TaskCompleted. The routine is run with a null context.
        /// </summary>
        private void CompleteIt()
        {
            var coroutine = ApplyFirmware(SelectedUpdate.FirmwarePackage);
            coroutine.Completed += TaskCompleted;
            coroutine.ExecuteAsync(null);
        }

        /// <summary>
        /// Only WasCancelled is read. Every other completion sets the passed text. The explicit
        /// change notification is needed because UpdateResult is an auto-property.
        /// </summary>
        internal void TaskCompleted(Object sender, ResultCompletionEventArgs e)
        {
            Logger.Info(String.Format("TaskCompleted WasCancelled:{0}", e.WasCancelled));
            UpdateResult = e.WasCancelled ? Resources.M1LrrUpdateCancelled : Resources.M1LrrUpdatePassed;
            NotifyOfPropertyChange(() => UpdateResult);
        }


        private IResult ApplyFirmware(IFirmwarePackage package)
        {
            // The updater comes back from the factory as an interface and is cast to the Bluetooth
            // LRR update service. The owner is cast to the firmware switch view model, and both
            // are passed to the program routine.
            return new M1LrrUpdateProgramRoutine(_lrrUpdateServiceFactory.CreateBluetoothLrrUpdater(selectedDevice, NewRegionCode, package) as M1BluetoothLrrUpdateService, this.M1WizardOwner as M1FirmwareSwitchViewModel);
        }
    }
}
