/*
 * States of a cloud deregistration dialog: deregistering, succeeded or failed.
 */
using System.Windows;
using Elronex.Theme.Controls.Dialogs;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    public enum CloudConnectionUnRegisterDialogStatus
    {
        Deregistering,
        Succeeded,
        Failed
    }
}
