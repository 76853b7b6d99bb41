/*
 * Callback for resetting a team tag, with no arguments or result.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public interface IResetTeamTagParentViewModel
    {
        void ResetTeamTag();
    }
}
