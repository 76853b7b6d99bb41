/*
 * Hosts the five-step firmware switch wizard and builds each step's view model by index through
 * the switch view model factory. The base wizard conducts the steps. This class fixes the step
 * count, limits when going back is allowed, and forwards search-complete notices to the active
 * step. NonShared creation gives every import its own wizard instance.
 */
using System.ComponentModel.Composition;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.FirmwareSwitch
{
    [Export(typeof(IM1FirmwareSwitchMainViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class M1FirmwareSwitchMainViewModel : M1WizardViewModelBase<IM1WizardViewModel>, IM1FirmwareSwitchMainViewModel, IM1WizardViewModelParent
    {

        [ImportingConstructor]
        public M1FirmwareSwitchMainViewModel(IEventAggregator messenger)
            : base(messenger)
        {
        }

        /// <summary>
        /// Sets TotalSteps. The base Next stops at index 4, since 4 + 1 equals 5.
        /// </summary>
        private const int AvailableSteps = 5;
        public override int TotalSteps
        {
            get { return AvailableSteps; }
        }

        public override bool CanGoBack
        {
            // Back is allowed only from the second to the fourth open step. With 5 items, the
            // finalize step is showing and back is disabled.
            get { return Items.Count > 1 && Items.Count < AvailableSteps; }
        }

        public override bool Back()
        {
            // Keeps ListIndex in step with the step that the base Back closes.
            ListIndex--;
            return base.Back();
        }


        protected override IM1WizardViewModel GetViewModelOfIndex(int index)
        {
            // Indexes 0 to 4 map in order to home, select source, select version, apply and
            // finalize. A new view model is created on every call.
            if (index >= AvailableSteps)
                return null;

            switch (index)
            {
                case 0:
                    return M1FirmwareSwitchViewModelFactory.CreateFirmwareSwitchHome(this);
                case 1:
                    return M1FirmwareSwitchViewModelFactory.CreateFirmwareSwitchSelectSource(this);
                case 2:
                    return M1FirmwareSwitchViewModelFactory.CreateFirmwareSwitchSelectVersion(this);
                case 3:
                    return M1FirmwareSwitchViewModelFactory.M1FirmwareSwitchApply(this);
                case 4:
                    return M1FirmwareSwitchViewModelFactory.M1FirmwareSwitchFinalize(this);
            }
            return null;
        }

        public void SearchCompleted()
        {
            // Does nothing when no step is active.
            ActiveItem?.SearchCompleted();
        }

    }
}
