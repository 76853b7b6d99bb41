/*
 * Builds the home, edit and details M1 configuration view models. Each is tied to the given
 * parent, and the edit and details variants also take an M1ConfigModel.
 */
using Elronex.AlphaControl.Domain.Models;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IM1ConfigViewModelFactory
    {
        IM1ConfigViewModel CreateConfigHome(IM1ConfigViewModelParent parent);
        /// <summary>
        /// The extra isNew flag is the only difference between this signature and
        /// CreateConfigDetails.
        /// </summary>
        IM1ConfigViewModel CreateEditConfig(M1ConfigModel fromDb, bool isNew, IM1ConfigViewModelParent parent);
        IM1ConfigViewModel CreateConfigDetails(M1ConfigModel fromDb, IM1ConfigViewModelParent parent);
    }
}
