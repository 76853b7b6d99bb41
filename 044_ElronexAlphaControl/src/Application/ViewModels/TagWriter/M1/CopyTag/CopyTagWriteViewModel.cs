/*
 * Write-back page of the copy-tag flow. Like the other copy pages, it enables CanCopy only for a
 * present Srix4K or CodeSl2 transponder and never provides TagForWriting itself. Its CopyTag
 * action asks the parent to write the tag data it read before.
 */
using System;
using Caliburn.Micro;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Library.Extensions;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.CopyTag
{
    public class CopyTagWriteViewModel : ViewModelBase, ICopyTagViewModel
    {
        private readonly ICopyTagParentViewModel _parent;
        private bool _canCopy;
        public M1TagConfigurationWriteRequest TagForWriting { get; private set; }
        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        public string Header => Properties.Resources.M1CopyTagStep2WriteBack;

        public bool CanWrite => false;
        
        public bool CanCopy
        {
            get { return _canCopy; }
            set
            {
                _canCopy = value;
                NotifyOfPropertyChange(() => CanCopy);
            }
        }

        public void OnTagWriterStateChanged(ITransponderInfo transponderInfo)
        {
            CanCopy = transponderInfo != null && transponderInfo.TransponderType.IsIn(TransponderType.Srix4K, TransponderType.CodeSl2);
        }

        public CopyTagWriteViewModel(ICopyTagParentViewModel parent)
        {
            _parent = parent;
        }

        public void CopyTag()
        {
            // Writing needs data from an earlier read; when the parent holds none, the action
            // returns silently and no error is shown.
            if (!_parent.HasTagData) return;
            _parent.WriteTag();
        }
    }
}
