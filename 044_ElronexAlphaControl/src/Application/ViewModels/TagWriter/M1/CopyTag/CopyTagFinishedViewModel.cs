/*
 * Last page of the copy-tag flow. It writes nothing itself: CanWrite is fixed at false and
 * TagForWriting is never assigned here. CanCopy follows the transponder reported by the tag
 * writer. CopyNewTag restarts the flow through the parent's First, and RepeatCopyTag steps back
 * through Prior.
 */
using System;
using Caliburn.Micro;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Library.Extensions;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.CopyTag
{
    public class CopyTagFinishedViewModel : ViewModelBase, ICopyTagViewModel
    {
        private readonly ICopyTagParentViewModel _parent;
        private bool _canCopy;
        public M1TagConfigurationWriteRequest TagForWriting { get; private set; }
        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        public string Header => Properties.Resources.M1CopyTagStep3Finished;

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
            // CanCopy is true only when a transponder is present and it is a Srix4K or CodeSl2;
            // null info, meaning no tag, turns copying off.
            CanCopy = transponderInfo != null && transponderInfo.TransponderType.IsIn(TransponderType.Srix4K, TransponderType.CodeSl2);
        }

        public CopyTagFinishedViewModel(ICopyTagParentViewModel parent)
        {
            _parent = parent;
        }

        public void CopyNewTag()
        {
            _parent.First();
        }

        public void RepeatCopyTag()
        {
            _parent.Prior();
        }
    }
}
