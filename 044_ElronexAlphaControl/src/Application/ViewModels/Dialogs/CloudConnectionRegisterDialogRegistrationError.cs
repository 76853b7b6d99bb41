/*
 * Outcome codes for a cloud registration attempt; None is the first member and so the enum's zero
 * default.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    public enum CloudConnectionRegisterDialogRegistrationError
    {
        None,
        Unknown,
        AlreadyRegistered,
        Expired,
        InvalidCredentials,
        Timeout
    }
}
