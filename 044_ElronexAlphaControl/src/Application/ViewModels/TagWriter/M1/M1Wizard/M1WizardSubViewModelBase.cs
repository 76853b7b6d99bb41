/*
 * Base class for a single wizard step that keeps its parent wizard model. Next is forwarded to the
 * parent, and activation pushes the step's Description to the owner when that owner also
 * implements IFirmwareSwitchOwner. The owner is read through the parent and cast to T on every
 * access, and ServiceLocator comes from that owner.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.Library;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard
{
    public abstract class M1WizardSubViewModelBase<T> : ViewModelBase, IM1WizardViewModel where T : IM1WizardOwner
    {
        public IM1WizardViewModelParent WizardParentViewModel { get; private set; }

        public abstract string Caption { get; }
        public abstract string Description { get; }

        protected M1WizardSubViewModelBase(IM1WizardViewModelParent parent)
        {
            WizardParentViewModel = parent;
        }

        public virtual void Next()
        {
            WizardParentViewModel.Next();
        }

        protected override void OnActivate()
        {
            base.OnActivate();
            (M1WizardOwner as IFirmwareSwitchOwner)?.SetDescription(Description);
        }

        public virtual void SearchCompleted()
        {
        }

        protected IServiceLocator ServiceLocator
        {
            get { return M1WizardOwner.ServiceLocator; }
        }

        protected T M1WizardOwner
        {
            // A direct cast, so an owner that is not a T throws InvalidCastException here.
            get { return (T)WizardParentViewModel.M1WizardOwner; }
        }
    }
}
