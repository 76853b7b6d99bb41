using System;
using System.Windows;
using Elronex.AlphaControl.Domain.Models;
using Elronex.Theme.Controls.Popups;

namespace Elronex.AlphaControl.Application.Messages
{
    /// <summary>
    /// The parts of the shell an overlay message covers.
    /// </summary>
    public enum ShellOverlay
    {
        Overlay,
        Busy,
        Content
    }

    /// <summary>
    /// Makes the given view model the active item of the shell.
    /// </summary>
    public class ShellSetActiveItem
    {
        public ShellSetActiveItem(object viewModel)
        {
            ViewModel = viewModel;
        }

        public object ViewModel { get; private set; }
    }

    public class ShellOverlayShowMessage
    {
        public ShellOverlayShowMessage(ShellOverlay shellOverlay)
        {
            ShellOverlay = shellOverlay;
        }

        public ShellOverlay ShellOverlay { get; private set; }
    }

    public class ShellOverlayHideMessage
    {
        public ShellOverlayHideMessage(ShellOverlay shellOverlay)
        {
            ShellOverlay = shellOverlay;
        }

        public ShellOverlay ShellOverlay { get; private set; }
    }

    /// <summary>
    /// Shows the dialog view model modal over the root view.
    /// </summary>
    public class ShellModalDialogShowMessage
    {
        public ShellModalDialogShowMessage(IModelDialogViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        public IModelDialogViewModel ViewModel { get; private set; }
    }

    public class ShellModalDialogHideMessage
    {
    }

    public class ShowShellMessage
    {
    }

    /// <summary>
    /// Opens the telemetry screen, live (replay null) or replaying a stored incident.
    /// </summary>
    public class ShowTelemetryMessage
    {
        public ShowTelemetryMessage(ReplayModel replay)
        {
            Replay = replay;
        }

        public ReplayModel Replay { get; private set; }

        public bool IsReplay
        {
            get { return Replay != null; }
        }
    }

    public class ShowAppBarMessage
    {
    }

    public class HideAppBarMessage
    {
    }

    public class GoBackMessage
    {
    }

    /// <summary>
    /// Asks the root view to show a yes/no popup next to the placement target.
    /// </summary>
    public class ShowConfirmationMessage
    {
        public ShowConfirmationMessage(string header, string message, Action yesAction, Action noAction)
        {
            Header = header;
            Message = message;
            YesAction = yesAction;
            NoAction = noAction;
        }

        public string Header { get; private set; }

        public string Message { get; private set; }

        public Action YesAction { get; private set; }

        public Action NoAction { get; private set; }

        public UIElement PlacementTarget { get; set; }

        public PopupPlacementMode Placement { get; set; }
    }

    /// <summary>
    /// Published synchronously: subscribers that own the button write CanShow back; a subscriber
    /// that locks the answer keeps later subscribers from changing it.
    /// </summary>
    public class CanShowAppBarButtonMessage
    {
        public AppBarButton Button { get; set; }

        public bool CanShow { get; set; }

        public bool IsCanShowLocked { get; set; }
    }

    public enum Selection
    {
        All,
        None,
        Inverse
    }

    public class SelectionMessage
    {
        public SelectionMessage(Selection selection)
        {
            Selection = selection;
        }

        public Selection Selection { get; private set; }
    }

    public class ApplicationSetBusyIndicatorMessage
    {
        public ApplicationSetBusyIndicatorMessage(bool isBusy)
        {
            IsBusy = isBusy;
        }

        public bool IsBusy { get; private set; }
    }

    public class CultureChangeMessage
    {
        public enum ChangeType
        {
            Changing,
            Changed
        }

        public CultureChangeMessage(ChangeType change)
        {
            Change = change;
        }

        public ChangeType Change { get; private set; }
    }

    public class UserAuthenticatedMessage
    {
    }

    public class UserLogoutMessage
    {
    }

    public class InvalidateLicenseMessage
    {
    }

    public class DataModifiedMessage
    {
    }

    public class DataSavedOrDiscardedMessage
    {
    }
}
