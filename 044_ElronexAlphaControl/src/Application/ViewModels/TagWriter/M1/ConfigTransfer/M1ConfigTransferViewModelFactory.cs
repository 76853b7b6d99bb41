/*
 * Creates the four M1 configuration-transfer pages, each tied to the given parent. The main wizard
 * calls these for indexes 0 to 3, in the order home, select source, select target and finalize.
 */
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    public static class M1ConfigTransferViewModelFactory
    {
        public static IM1WizardViewModel CreateConfigHome(IM1WizardViewModelParent parent)
        {
            return new M1ConfigTransferHomeViewModel(parent);
        }

        public static IM1WizardViewModel CreateConfigSelectSource(IM1WizardViewModelParent parent)
        {
            return new M1ConfigTransferSelectSourceViewModel(parent);
        }

        public static IM1WizardViewModel CreateConfigSelectTarget(IM1WizardViewModelParent parent)
        {
            return new M1ConfigTransferSelectTargetViewModel(parent);
        }

        public static IM1WizardViewModel CreateConfigFinalize(IM1WizardViewModelParent parent)
        {
            return new M1ConfigTransferFinalizeViewModel(parent);
        }
    }
}
