/*
 * First page of the copy-tag flow. It shows the read-in header and sets CanCopy from the
 * transponder the tag writer reports (Srix4K or CodeSl2 only). Its CopyTag action asks the parent
 * to read the tag. CanWrite stays false and TagForWriting is never set here, so this page supplies
 * no write data.
 */
using System;
using Caliburn.Micro;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Library.Extensions;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.CopyTag
{
    public class CopyTagHomeViewModel : ViewModelBase, ICopyTagViewModel
    {
        private readonly ICopyTagParentViewModel _parent;
        private bool _canCopy;
        public M1TagConfigurationWriteRequest TagForWriting { get; private set; }
        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        public string Header => Properties.Resources.M1CopyTagStep1ReadIn;

        public bool CanWrite => false;
        
        public bool CanCopy
        {
            get { return _canCopy; }
            set
            {
                _canCopy = value;
                // The change is raised on every set, even when the value is unchanged, so each
                // transponder update refreshes the binding.
                NotifyOfPropertyChange(() => CanCopy);
            }
        }
        public void OnTagWriterStateChanged(ITransponderInfo transponderInfo)
        {
            CanCopy = transponderInfo != null && transponderInfo.TransponderType.IsIn(TransponderType.Srix4K, TransponderType.CodeSl2);
        }

        public CopyTagHomeViewModel(ICopyTagParentViewModel parent)
        {
            _parent = parent;
        }

        public void CopyTag()
        {
            _parent.ReadTag();
        }
    }
}
