/*
 * Exposes the user editor's password boxes, its scroll viewer and a way to clear the password,
 * because PasswordBox text cannot be bound.
 */
using System.Windows.Controls;
using Elronex.Extensions.IO;

namespace Elronex.AlphaControl.Application.ViewModels.Settings.UserAdministration
{
    public interface IUserView
    {
        PasswordBox GetPasswordControl();
        PasswordBox GetPasswordConfirmationControl();
        ScrollViewer ContentScrollViewer { get; }
        void ClearPassword();
    }
}
