/*
 * Lets a view model ask the main menu view to refresh its items.
 */
namespace Elronex.AlphaControl.Application.ViewModels
{
    public interface IMainMenuView
    {
        void InvalidateMenuItems();
    }
}
