/*
 * Parent callbacks for M1 tag copying: read, write, First and Prior, and a check of HasTagData.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface ICopyTagParentViewModel
    {
        void ReadTag();

        void WriteTag();

        void First();

        void Prior();

        bool HasTagData { get; }
    }
}
