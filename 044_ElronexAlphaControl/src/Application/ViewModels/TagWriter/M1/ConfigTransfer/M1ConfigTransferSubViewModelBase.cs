/*
 * Abstract base for single transfer pages. It stores the parent given at construction and routes
 * forward navigation, owner access and service lookup through that parent, so every derived page
 * reaches shared state only through it.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    using Elronex.Library;

    public abstract class M1ConfigTransferSubViewModelBase : ViewModelBase, IM1ConfigTransferViewModel
    {
        // Public Constructors.

        public M1ConfigTransferSubViewModelBase(IM1ConfigTransferViewModelParent parent)
        {
            this.ConfigTransferParentViewModel = parent;
        }

        // Public Properties.

        public IM1ConfigTransferViewModelParent ConfigTransferParentViewModel { get; private set; }

        public abstract string Caption { get; }

        public abstract string Description { get; }

        // Public Methods.

        public virtual void Next()
        {
            // The parent's bool result is discarded, so callers of this method cannot tell whether
            // the move happened.
            this.ConfigTransferParentViewModel.Next();
        }

        public virtual void SearchCompleted()
        {
        }

        // Protected Properties.

        protected IServiceLocator ServiceLocator => this.TransferOwner.ServiceLocator;

        /// <summary>
        /// Both protected properties read through the parent on every access, and nothing is cached
        /// here.
        /// </summary>
        protected IConfigTransferOwner TransferOwner => this.ConfigTransferParentViewModel.TransferOwner;
    }
}
