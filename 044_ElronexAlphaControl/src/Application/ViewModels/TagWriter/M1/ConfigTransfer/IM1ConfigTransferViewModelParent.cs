/*
 * Parent side of the transfer flow: it shares the transfer owner and handles switching pages and
 * moving forward or back.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    public interface IM1ConfigTransferViewModelParent
    {
        IConfigTransferOwner TransferOwner { get; }

        void SwitchTo(IM1ConfigTransferViewModel viewModel);

        bool Next();

        bool Back();
    }
}
