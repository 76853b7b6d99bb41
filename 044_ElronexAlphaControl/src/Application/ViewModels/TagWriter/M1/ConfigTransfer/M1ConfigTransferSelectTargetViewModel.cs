/*
 * Wizard step where the user picks the Bluetooth device that receives the configuration. On
 * activation it stores the owner's current selection as the source device and clears every
 * device's IsSelected flag. Devices then lists the owner's devices without that source. Next needs
 * a chosen target, or it shows an error, and then opens a confirmation overlay. Yes hides the
 * overlay and asks the owner to write the configuration to the selected device, advancing through
 * base.Next only when the write callback reports success. No resets the checkbox and hides the
 * overlay.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;
using Elronex.AlphaControl.Domain.Models;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    public class M1ConfigTransferSelectTargetViewModel : M1WizardSubViewModelBase<IConfigTransferOwner>
    {
        /// <summary>
        /// The device that was selected when this step activated, used as the transfer source; it
        /// is assigned in OnActivate and Devices reads it, so Devices relies on activation having
        /// run.
        /// </summary>
        private BluetoothDeviceModel sourceDevice;
        private bool isChecked = false;
        private bool isContentOverlayVisible;

        public M1ConfigTransferSelectTargetViewModel(IM1WizardViewModelParent parent) : base(parent)
        {
        }

        /// <summary>
        /// A new collection is built on every read, so the view sees a fresh filtered copy. A
        /// device that is not a BluetoothDeviceModel yields null on the left of the comparison, the
        /// lifted == gives false, and it is kept. A Bluetooth device is dropped only when its
        /// AddressAsLong equals the source's.
        /// </summary>
        public IObservableCollection<BlockableDeviceModel> Devices => new BindableCollection<BlockableDeviceModel>(M1WizardOwner.Devices
            .Where(device => !((device as BluetoothDeviceModel)?.AddressAsLong == sourceDevice.AddressAsLong)));

        public bool IsContentOverlayVisible
        {
            get { return isContentOverlayVisible; }
            set
            {
                // Change notification is raised only when the value really differs, so setting the
                // same value again (for example, No hiding an already hidden overlay) causes no
                // binding refresh; IsChecked below follows the same rule.
                var hasChanged = !value.Equals(isContentOverlayVisible);
                isContentOverlayVisible = value;
                if (hasChanged)
                    NotifyOfPropertyChange(() => IsContentOverlayVisible);
            }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                var hasChanged = !value.Equals(isChecked);
                isChecked = value;
                if (hasChanged)
                    NotifyOfPropertyChange(() => IsChecked);
            }
        }

        public void Yes()
        {
            IsContentOverlayVisible = false;
            // The target passed is the owner's current selection, which Select sets during this
            // step; the outcome arrives later through CompletedCallback.
            M1WizardOwner.WriteConfigDataToTarget(M1WizardOwner.SelectedDevice, CompletedCallback);
        }

        public void No()
        {
            IsChecked = false;
            IsContentOverlayVisible = false;
        }

        public void FindBluetoothDevices()
        {
            M1WizardOwner.FindBluetoothDevices();
        }

        public override void Next()
        {
            // Without a target, an error dialog is run through the resolved coroutine factory and
            // the wizard stays on this step.
            if (M1WizardOwner.SelectedDevice == null)
            {
                ServiceLocator.Resolve<ICoRoutineFactory>().ErrorDialog(Properties.Resources.M1ConfigClonePleaseSelectDevice).Execute();
                return;
            } 

            IsChecked = false;

            // Next does not advance here; the overlay asks for confirmation, and Yes or No decides
            // what happens.
            IsContentOverlayVisible = true;            
        }


        protected override void OnActivate()
        {
            base.OnActivate();
            // The source must be captured before the user selects a target, because Select changes
            // the owner's SelectedDevice and the Devices filter compares against this value.
            sourceDevice = M1WizardOwner.SelectedDevice;
            // Clearing every device's IsSelected flag means no highlight from an earlier step
            // carries over into the target list.
            M1WizardOwner.Devices.ForEach(device => device.IsSelected = false);
        }

        public void Select(BluetoothDeviceModel device)
        {
            M1WizardOwner.Select(device);
        }

        public override void SearchCompleted()
        {            
            // Devices is computed on read, so raising its change makes the view rebuild the
            // filtered list, including devices the search just found.
            NotifyOfPropertyChange(() => Devices);
        }


        public override string Caption => Properties.Resources.M1ConfigCloneStep3Caption;
        public override string Description => Properties.Resources.M1ConfigCloneStep3Description;

        /// <summary>
        /// Only a successful write advances the wizard; on false the step stays put, with the
        /// overlay already hidden by Yes.
        /// </summary>
        private void CompletedCallback(bool result)
        {
            if (result)
            {
                base.Next();
            }
        }

    }
}
