/*
 * Final step of the M1 configuration-transfer wizard: it gives the step caption and description
 * from resources, and its Next action calls the wizard owner's NavigateBack.
 */
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;
using Elronex.AlphaControl.Domain.Models;
using Elronex.Library.Extensions;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    public class M1ConfigTransferFinalizeViewModel : M1WizardSubViewModelBase<IConfigTransferOwner>
    {
        public M1ConfigTransferFinalizeViewModel(IM1WizardViewModelParent parent) : base(parent)
        {
        }

        /// <summary>
        /// This override replaces the base step advance, so pressing Next on this last page leaves
        /// the wizard through NavigateBack and does not call base.Next.
        /// </summary>
        public override void Next()
        {
            M1WizardOwner.NavigateBack();
        }

        public override string Caption => Properties.Resources.M1ConfigCloneStep4Caption;

        public override string Description => Properties.Resources.M1ConfigCloneStep4Description;
    }
}
