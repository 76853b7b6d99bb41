/*
 * Lets a child report whether writing is currently allowed.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.PersonnelTags
{
    public interface ICanWriteOwner
    {
        void SetCanWrite(bool canWrite);
    }
}
