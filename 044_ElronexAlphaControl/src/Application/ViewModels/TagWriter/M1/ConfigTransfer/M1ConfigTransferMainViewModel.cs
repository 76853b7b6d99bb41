/*
 * Drives the four-step M1 configuration-transfer wizard. GetViewModelOfIndex maps step indexes 0
 * to 3 to the home, select-source, select-target and finalize pages from the factory, and returns
 * null for any other index. Back lowers ListIndex before the base steps back, and SearchCompleted
 * is passed on to the active page.
 */
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    [Export(typeof(IM1ConfigTransferMainViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class M1ConfigTransferMainViewModel : M1WizardViewModelBase<IM1WizardViewModel>, IM1ConfigTransferMainViewModel, IM1WizardViewModelParent
    {
        private const int AvailableSteps = 4;

        [ImportingConstructor]
        public M1ConfigTransferMainViewModel(IEventAggregator messenger) : base(messenger)
        {
        }

        public override int TotalSteps => AvailableSteps;
        /// <summary>
        /// Example: with 2 or 3 pages in Items this is true; with 1 or 4 it is false.
        /// </summary>
        public override bool CanGoBack => (Items.Count > 1) && (Items.Count < AvailableSteps);

        public override bool Back()
        {
            // ListIndex is lowered before the base Back runs.
            ListIndex--;
            return base.Back();
        }

        protected override IM1WizardViewModel GetViewModelOfIndex(int index)
        {
            // Indexes of 4 or more stop here; negative indexes reach the default case, which also
            // returns null.
            if (index >= AvailableSteps)
            {
                return null;
            }

            switch (index)
            {
                case 0:
                    return M1ConfigTransferViewModelFactory.CreateConfigHome(this);

                case 1:
                    return M1ConfigTransferViewModelFactory.CreateConfigSelectSource(this);

                case 2:
                    return M1ConfigTransferViewModelFactory.CreateConfigSelectTarget(this);

                case 3:
                    return M1ConfigTransferViewModelFactory.CreateConfigFinalize(this);

                default:
                    return null;
            }
        }

        #region Actions

        public void SearchCompleted()
        {
            // With no active page the call is skipped.
            ActiveItem?.SearchCompleted();
        }

        #endregion Actions
    }
}
