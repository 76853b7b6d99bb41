/*
 * Static factory for the steps of the M1 firmware-switch wizard. Each method builds a new step
 * instance for the given parent and returns it as IM1WizardViewModel, so the wizard can hold all
 * steps the same way.
 */
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.FirmwareSwitch
{
    public static class M1FirmwareSwitchViewModelFactory
    {
        public static IM1WizardViewModel CreateFirmwareSwitchHome(IM1WizardViewModelParent parent)
        {
            return new M1FirmwareSwitchHomeViewModel(parent);
        }

        public static IM1WizardViewModel CreateFirmwareSwitchSelectSource(IM1WizardViewModelParent parent)
        {
            return new M1FirmwareSwitchSelectSourceViewModel(parent);
        }

        public static IM1WizardViewModel CreateFirmwareSwitchSelectVersion(IM1WizardViewModelParent parent)
        {
            // The select-version step builds its firmware manager and helpers in its constructor,
            // so each call here reads the M1 update settings again and creates new helpers.
            return new M1FirmwareSwitchSelectVersionViewModel(parent);
        }

        public static IM1WizardViewModel M1FirmwareSwitchApply(IM1WizardViewModelParent parent)
        {
            return new M1FirmwareSwitchApplyViewModel(parent);
        }

        public static IM1WizardViewModel M1FirmwareSwitchFinalize(IM1WizardViewModelParent parent)
        {
            return new M1FirmwareSwitchFinalizeViewModel(parent);
        }
    }
}
