/*
 * Contract for one transfer page: it links to its parent, supplies caption and description text,
 * and is told when a search completes.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    public interface IM1ConfigTransferViewModel : IM1ConfigTransferDetailsViewModel
    {
        IM1ConfigTransferViewModelParent ConfigTransferParentViewModel { get; }

        string Caption { get; }

        string Description { get; }

        void SearchCompleted();
    }
}
