/*
 * Lets a special tag view model pass a G1 config to its parent for writing.
 */
using Elronex.AlphaControl.Domain.Models.G1TagModels;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    public interface IG1SpecialTagParent
    {
        void WriteSpecialTag(G1ConfigModel model);
    }
}
