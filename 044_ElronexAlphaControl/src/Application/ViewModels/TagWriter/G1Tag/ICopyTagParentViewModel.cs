/*
 * Callbacks a copy-tag child uses on its parent: read and write a tag, move First, Next and Prior,
 * and check HasTagData.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    public interface ICopyTagParentViewModel
    {
        bool HasTagData { get; }

        void First();

        void Next();

        void Prior();

        void ReadTag();

        void WriteTag();
    }
}
