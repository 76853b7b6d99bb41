/*
 * Second step of the configuration-transfer wizard. It shows the owner's device list, asks the
 * owner to search for Bluetooth devices, and on Next reads the configuration from the selected
 * device before moving on. Selection and reading are left to the owner, which holds the devices
 * and the selected device.
 */
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;
using Elronex.AlphaControl.Domain.Models;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    public class M1ConfigTransferSelectSourceViewModel : M1WizardSubViewModelBase<IConfigTransferOwner>
    {
        public M1ConfigTransferSelectSourceViewModel(IM1WizardViewModelParent parent) : base(parent)
        {
        }

        #region Properties

        #region BLEDevices

        public IObservableCollection<BlockableDeviceModel> Devices
        { get { return M1WizardOwner.Devices; } }

        #endregion BLEDevices

        #endregion Properties

        #region Actions

        public void FindBluetoothDevices()
        {
            M1WizardOwner.FindBluetoothDevices();
        }

        #endregion Actions

        #region Overrides

        protected override void OnActivate()
        {
            base.OnActivate();

            // Every device's IsSelected flag is cleared each time this step is activated, so the
            // list shows no selection on entry.
            M1WizardOwner.Devices.ForEach(device => device.IsSelected = false);
        }

        public override void Next()
        {
            // With no device selected, an error dialog asks for one and the wizard stays on this
            // step.
            if (M1WizardOwner.SelectedDevice == null)
            {
                ServiceLocator.Resolve<Coroutines.ICoRoutineFactory>()
                    .ErrorDialog(Properties.Resources.M1ConfigClonePleaseSelectDevice).Execute();
                return;
            }

            //read config from SelectedDevice
            M1WizardOwner.ReadConfigDataFromSource(M1WizardOwner.SelectedDevice, CompletedCallback);
        }

        public void Select(BluetoothDeviceModel device)
        {
            M1WizardOwner.Select(device);
        }

        public override string Caption => Properties.Resources.M1ConfigCloneStep2Caption;
        public override string Description => Properties.Resources.M1ConfigCloneStep2Description;

        #endregion Overrides

        #region Private Methods

        /// <summary>
        /// The wizard moves on only when the read reports success; false leaves it on this step.
        /// </summary>
        private void CompletedCallback(bool result)
        {
            if (result)
            {
                base.Next();
            }
        }

        #endregion Private Methods
    }
}
