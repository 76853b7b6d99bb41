/*
 * Factory for the four transfer pages (home, select source, select target and finalize), each
 * created with the parent passed in so the page can reach the shared owner and navigation.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    public interface IM1ConfigTransferViewModelFactory
    {
        IM1ConfigTransferViewModel CreateConfigHome(IM1ConfigTransferViewModelParent parent);

        IM1ConfigTransferViewModel CreateConfigSelectSource(IM1ConfigTransferViewModelParent parent);

        IM1ConfigTransferViewModel CreateConfigSelectTarget(IM1ConfigTransferViewModelParent parent);

        IM1ConfigTransferViewModel CreateConfigFinalize(IM1ConfigTransferViewModelParent parent);
    }
}
