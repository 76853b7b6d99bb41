/*
 * Dialog view model that carries a filter name and description and passes accept or cancel on to
 * the edit shell given at construction.
 */
using System;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.Filtering
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(SaveFilterDialogViewModel))]
    public class SaveFilterDialogViewModel : ViewModelBase, IEditChild, IDisposable
    {
        public string FilterName { get; set; }
        public string FilterDescription { get; set; }

        public SaveFilterDialogViewModel(IEditShell shell)
        {
            EditShell = shell;
        }
        
        public void Accept()
        {
            EditShell.Accept();
        }

        public void Cancel()
        {
            EditShell.Cancel();
        }
        /// <summary>
        /// Accept and Cancel call it directly, so it must be non-null when they run.
        /// </summary>
        public IEditShell EditShell { get; set; }
    }
}
