using System;
using Caliburn.Micro;

namespace Elronex.AlphaControl.Application
{
    /// <summary>
    /// A screen that shows an edit view model over its content and closes it on accept or cancel.
    /// </summary>
    public interface IEditShell
    {
        object EditViewModel { get; }

        void Accept();

        void Cancel();
    }

    /// <summary>
    /// A view model shown by an edit shell.
    /// </summary>
    public interface IEditChild
    {
        IEditShell EditShell { get; set; }
    }

    /// <summary>
    /// A page of a wizard; the conductor skips pages whose CanNavigateTo is false.
    /// </summary>
    public interface INavigationChild
    {
        bool CanNavigateTo { get; }

        INavigationConductor Navigator { get; set; }
    }

    /// <summary>
    /// Steps through the pages of a wizard.
    /// </summary>
    public interface INavigationConductor
    {
        void Next(INavigationChild sender);

        void Back(INavigationChild sender);

        void Accept(INavigationChild sender);
    }

    public interface IEditChildViewModelBase : IEditChild, INavigationConductor, IDisposable
    {
    }

    /// <summary>
    /// A dialog the root view shows modal over the shell.
    /// </summary>
    public interface IModelDialogViewModel : IActivate, IDeactivate
    {
    }
}
