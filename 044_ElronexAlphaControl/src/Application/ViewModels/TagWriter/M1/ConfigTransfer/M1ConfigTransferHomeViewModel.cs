/*
 * First page of the M1 configuration-transfer wizard; it adds only the step-1 caption and
 * description from resources to the sub-view base tied to its parent.
 */
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    public class M1ConfigTransferHomeViewModel : M1WizardSubViewModelBase<IConfigTransferOwner>
    {
        public M1ConfigTransferHomeViewModel(IM1WizardViewModelParent parent) : base(parent)
        {
        }

        public override string Caption => Properties.Resources.M1ConfigCloneStep1Caption;
        public override string Description => Properties.Resources.M1ConfigCloneStep1Description;
    }
}
