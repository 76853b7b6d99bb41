/*
 * Erase page of the M1 tag writer. It enables erasing while a Srix4K or CodeSl2 transponder is
 * present. Before asking the parent to erase, it asks the user to confirm in a dialog. CanWrite is
 * fixed at false and TagForWriting is never set, so this page supplies no write request.
 */
using System;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Library.Extensions;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.EraseTag
{
    public class EraseTagViewModel : ViewModelBase, IEraseTagViewModel
    {
        private readonly IEraseTagParentViewModel _parent;
        private bool _canErase;

        public M1TagConfigurationWriteRequest TagForWriting { get; private set; }
        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        public string Header => Properties.Resources.M1EraseTagName;
        public bool CanWrite => false; 
        
        public bool CanErase
        {
            get { return _canErase; }
            set
            {
                _canErase = value;
                NotifyOfPropertyChange(() => CanErase);
            }
        }

        public EraseTagViewModel(IEraseTagParentViewModel parent)
        {
            _parent = parent;
        }

        public void EraseTag()
        {
            // The confirmation coroutine is started and the method returns at once. The completion
            // callback runs after the dialog closes and erases only when the user did not cancel,
            // so a cancelled dialog leaves the tag untouched.
            var confirmationDialogRoutine = new MessengerConfirmationRoutine(Properties.Resources.M1EraseTagName, Properties.Resources.M1EraseTagDescription);

            Coroutine.BeginExecute(confirmationDialogRoutine.GetEnumerator(), null, (sender, args) =>
            {
                if (!args.WasCancelled)
                    _parent.EraseTag();
            });
        }

        public void OnTagWriterStateChanged(ITransponderInfo transponderInfo)
        {
            // A null transponder, meaning no tag, or any type other than Srix4K and CodeSl2 turns
            // erasing off.
            CanErase = transponderInfo != null && transponderInfo.TransponderType.IsIn(TransponderType.Srix4K, TransponderType.CodeSl2);
        }
    }
}
