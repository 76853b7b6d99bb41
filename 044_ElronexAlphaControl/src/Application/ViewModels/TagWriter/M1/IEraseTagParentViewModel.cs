/*
 * Lets an M1 erase-tag child ask its parent to erase the tag.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IEraseTagParentViewModel
    {
        void EraseTag();
    }
}
