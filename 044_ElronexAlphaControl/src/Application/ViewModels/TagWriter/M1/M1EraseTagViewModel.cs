/*
 * Offers an erase action for the M1 tag writer. When a tag of an accepted type is present,
 * EraseTag builds a write request whose data covers every block of the tag and passes it to
 * WriteAction, the delegate held by M1TagViewModelBase. The add, reset, save and edit commands all
 * report false and their methods do nothing, so erasing is the only operation. Tag presence comes
 * from _transponderInfo, which the base class stores on each OnTagWriterStateChanged call.
 */
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.EraseTag;
using Elronex.AlphaControl.Domain.Models;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library.Extensions;
using NLog;
using Tag.MultiIsoInterface.Interfaces;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    [Export(typeof (IM1TagSubViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class M1EraseTagViewModel : M1TagViewModelBase<IEraseTagViewModel>, IEraseTagParentViewModel
    {
        /// <summary>
        /// Backing field for CanRead; only the CanRead setter changes it.
        /// </summary>
        private bool _canRead;

        [ImportingConstructor]
        public M1EraseTagViewModel(IM1TagsViewModelFactory viewModelFactory, IEventAggregator messenger)
            : base(viewModelFactory, messenger)
        {
            ListIndex = 4;
        }

        /// <summary>
        /// The base class calls this the first time a view attaches while no item is active; the
        /// factory builds an EraseTagViewModel bound to this parent page.
        /// </summary>
        protected override IEraseTagViewModel CreateInitialView()
        {
            return ViewModelFactory.CreateEraseTagViewModel(this);
        }

        public override string Header
        {
            get { return Properties.Resources.M1EraseTagName; }
        }

        public override string Name
        {
            get { return Properties.Resources.M1EraseTagName; }
        }

        public override bool CanAdd
        {
            get
            {
                return false;
            }
        }

        public override bool CanReset
        {
            get
            {
                return false;
            }
        }

        public override bool CanSave
        {
            get
            {
                return false;
            }
        }

        public override bool CanEdit
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Write is enabled only when an accepted tag is present and a detail view is active that
        /// itself reports it can write.
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                return IsTagAvailable &&
                    ActiveItem != null && ActiveItem.CanWrite;
            }
        }

        /// <summary>
        /// Widens the base rule, which accepts only ISO15693, by also listing CodeSl2 as an
        /// accepted transponder type; null transponder info means no tag.
        /// </summary>
        public override bool IsTagAvailable
        {
            get
            {
                return _transponderInfo != null &&
                    _transponderInfo.TransponderType.IsIn(
                        TransponderType.CodeSl2, TransponderType.ISO15693);
            }
        }

        public void EraseTag()
        {
            if (IsTagAvailable)
            {
                // A new byte array is zero-filled and sized to the whole tag; for example, 28
                // blocks of 4 bytes give a 112-byte buffer.
                var eraseBuffer = new byte[_transponderInfo.BlockCount * _transponderInfo.BlockSize];

                // tag_id carries the serial number of the transponder last reported to
                // OnTagWriterStateChanged.
                var configurationWriteRequest = new ISO15693WriteRequest
                {
                    data = eraseBuffer,
                    tag_id = _transponderInfo.SerialNumber
                };

                // No callback is passed, so nothing here reacts to the outcome of the write.
                WriteAction(configurationWriteRequest, null);
            }
        }

        public override bool AllowsSave
        {
            get
            {
                return false;
            }
        }

        public override void Reset()
        {
        }

        public bool CanRead
        {
            get
            {
                return _canRead;
            }
            set
            {
                _canRead = value;
                NotifyOfPropertyChange(() => CanRead);
            }
        }

        public override void Add()
        {
        }

        public override void Save()
        {
        }

        public override void Edit()
        {
        }

        /// <summary>
        /// After the conductor deactivates, the active detail view is also closed, and the base
        /// DeactivateItem override then detaches its CanWriteChanged handler.
        /// </summary>
        protected override void OnDeactivate(bool close)
        {
            base.OnDeactivate(close);

            if (ActiveItem != null)
            {

                DeactivateItem(ActiveItem, true);
            }
        }
    }
}
