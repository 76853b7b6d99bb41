/*
 * Commands the root window carries out for view models: placing a context popup at a target
 * element, and showing or hiding the window buttons and bottom app bar for M1 screens.
 */
using System.Windows;
using Elronex.Theme.Controls.Popups;

namespace Elronex.AlphaControl.Application.ViewModels
{
    public interface IRootView
    {
        #region Context Popup
        
        void PrepareContextPopup(UIElement placementTarget, PopupPlacementMode placement);
        
        #endregion

        #region M1

        void ShowWindowButtons();
        void HideWindowButtons();
        void ShowBottomAppBar();
        void HideBottomAppBar();

        #endregion
    }
}
