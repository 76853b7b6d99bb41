/*
 * Holds the first wizard step, where the user picks an update direction. The direction lives on
 * the wizard owner. Next is allowed only once the direction is Upgrade or Downgrade.
 */
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard;
using Elronex.AlphaControl.Properties;
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.FirmwareSwitch
{
    public class M1FirmwareSwitchHomeViewModel : M1WizardSubViewModelBase<IFirmwareSwitchOwner>
    {
        public M1FirmwareSwitchHomeViewModel(IM1WizardViewModelParent parent)
            :base(parent)
        {
        }

        public override string Caption
        {
            get { return  Resources.M1FirmwareSwitchStep1Caption; }
        }

        public override string Description
        {
            get {return  Resources.M1FirmwareSwitchStep1Description; }
        }

        public UpdateDirections UpdateDirection
        {
            get
            {
                return M1WizardOwner.UpdateDirection;
            }
            // Raises CanNext along with the direction, so the Next button's enabled state follows
            // each new choice.
            set
            {
                M1WizardOwner.UpdateDirection = value;
                NotifyOfPropertyChange(()=>UpdateDirection);
                NotifyOfPropertyChange(() => CanNext);
            }
        }

        public bool CanNext
        {
            get
            {
                // Any direction other than these two, such as an unset value, keeps the wizard on
                // this step.
                return UpdateDirection == UpdateDirections.Upgrade || UpdateDirection == UpdateDirections.Downgrade;
            }
        }

    }
}
