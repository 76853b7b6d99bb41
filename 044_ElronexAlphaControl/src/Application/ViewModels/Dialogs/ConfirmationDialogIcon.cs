/*
 * Chooses which icon a confirmation dialog shows: a question or a warning.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    public enum ConfirmationDialogIcon
    {
        Question,
        Warning
    }
}
