/*
 * Lets a view model read the new and repeated password boxes directly, because WPF PasswordBox
 * text cannot be bound.
 */
using System.Windows.Controls;

namespace Elronex.AlphaControl.Application.ViewModels.Dialogs
{
    internal interface IChangePasswordDialogView
    {
        PasswordBox NewPassword { get; }

        PasswordBox RepeatPassword { get; }
    }
}
