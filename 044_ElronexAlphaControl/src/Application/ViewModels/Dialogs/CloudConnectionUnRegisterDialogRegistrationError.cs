/*
 * Failure codes for cloud deregistration; None is the zero default.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    public enum CloudConnectionUnRegisterDialogRegistrationError
    {
        None,
        Unknown,
        NotRegistered,
        Timeout
    }
}
