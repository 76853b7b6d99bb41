/*
 * Shows the step where the user confirms the protocol switch for the chosen device. The
 * constructor copies the owner's selected device and current region code once, so the caption and
 * description keep the values from when this step was built. Next raises a warning confirmation
 * dialog first. Only a confirmed dialog moves the wizard on.
 */
using System;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Infrastructure.M1.FirmwareUpdates;
using Elronex.AlphaControl.Presentation.Views.TagWriter.M1;
using Elronex.AlphaControl.Properties;
using ELRONEX.Scba.M1;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.FirmwareSwitch
{
    public class M1FirmwareSwitchApplyViewModel : M1WizardSubViewModelBase<IFirmwareSwitchOwner>
    {
        /// <summary>
        /// Copied from the owner at construction. Later changes to the owner's selection do not
        /// reach this step.
        /// </summary>
        private readonly BluetoothDeviceModel selectedDevice;
        private readonly ExtendedDeviceInfo.RegionCodeEnum regionCode;

        public M1FirmwareSwitchApplyViewModel(IM1WizardViewModelParent parent)
            :base(parent)
        {
            selectedDevice = M1WizardOwner.SelectedDevice;
            regionCode = M1WizardOwner.CurrentRegionCode;
        }

        public override string Caption
        {
            // The device name goes through the Bluetooth name converter with null type, parameter
            // and culture before it is put into the caption format.
            get { return  String.Format(Resources.M1FirmwareSwitchStep4Caption, new M1BluetoothNameConverter().Convert(this.selectedDevice.Name, null, null, null)); }
        }

        public override string Description
        {
            get { return CreateDescription(); }
        }

        private string CreateDescription()
        {
            // The two protocol names fill the description format in opposite orders. EU_CSMA gives
            // (TDMA, CSMA) and OTHER gives (CSMA, TDMA). Any other region returns the fixed
            // placeholder text.
            switch (regionCode)
            {
                case ExtendedDeviceInfo.RegionCodeEnum.REGION_EU_CSMA:
                    return String.Format(Resources.M1FirmwareSwitchStep4Description, Resources.M1ProtocolTDMA, Resources.M1ProtocolCSMA);
                case ExtendedDeviceInfo.RegionCodeEnum.REGION_OTHER:
                    return String.Format(Resources.M1FirmwareSwitchStep4Description, Resources.M1ProtocolCSMA, Resources.M1ProtocolTDMA);

            }
            return "Ooops...";
        }

        public override void Next()
        {
            var routine = ServiceLocator.Resolve<ICoRoutineFactory>();
            // The wizard advances only inside the dialog callback, so nothing moves until the user
            // answers.
            routine.ConfirmationDialog(Resources.M1FirmwareSwitchStep4Warning,
                Resources.M1FirmwareSwitchStep4WarningMessage, ConfirmationDialogIcon.Warning).Execute(
                    args =>
                    {
                        // Cancelling sends the whole wizard back to its home step rather than
                        // leaving the user on this step.
                        if (args.WasCancelled)
                        {
                            M1WizardOwner.NavigateHome();
                            return;
                        }
                        base.Next();
                    });
        }
    }
}
