
/*
 * States of a cloud registration dialog: registering, succeeded or failed.
 */
namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    public enum CloudConnectionRegisterDialogStatus
    {
        Registering,
        Succeeded,
        Failed
    }
}
