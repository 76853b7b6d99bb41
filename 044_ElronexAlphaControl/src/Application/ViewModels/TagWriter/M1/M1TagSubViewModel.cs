/*
 * Supplies an abstract base for M1 tag sub view models that route tag I/O through delegates
 * assigned from outside. Read and Write forward a message and callback to ReadAction and
 * WriteAction. The class subscribes to the event aggregator on construction and unsubscribes on
 * dispose. On a culture change it raises a change for every property so localised text refreshes.
 * Optional delegates set by subclasses can reword Name and Description.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Device.TagWriter.Messages;
using Tag.MultiIsoInterface.Interfaces;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public abstract class M1TagSubViewModel : ViewModelBase, IM1TagSubViewModel
    {
        private string _description;
        /// <summary>
        /// Cleared in Dispose, so a second dispose skips the unsubscribe.
        /// </summary>
        protected IEventAggregator _messenger;

        /// <summary>
        /// Optional formatters; when null, Name returns DisplayName and Description returns the
        /// stored text unchanged.
        /// </summary>
        protected Func<string, string> _getDisplayName;
        protected Func<string, string> _getDescription;

        public abstract string Header { get; }

        [ImportingConstructor]
        public M1TagSubViewModel(IEventAggregator messenger)
        {
            _messenger = messenger;
            _messenger.Subscribe(this);

            // New instances start with reset disabled and write messages allowed, so CanWrite then
            // depends only on _canWrite.
            CanReset = false;
            IsWriteableMessage = true;
        }

        public Action<object, Action<object>> ReadAction { get; set; }
        public Action<object, Action<object>> WriteAction { get; set; }
        public Action<object> ResetAction { get; set; }

        public bool CanGoBack
        {
            get { return false; }
        }

        public virtual bool IsLicensed
        {
            get
            {
                return true;
            }
        }

        private bool _canWrite;
        public bool IsWriteableMessage { get; set; }

        /// <summary>
        /// True only when both IsWriteableMessage and _canWrite are set; the setter raises a change
        /// only when the stored value actually differs.
        /// </summary>
        public virtual bool CanWrite {
            get { return IsWriteableMessage && _canWrite; }
            set
            {
                if (_canWrite != value)
                {
                    _canWrite = value;
                    NotifyOfPropertyChange(() => CanWrite);
                }
            }
        }

        public bool CanReset { get; set; }

        public virtual bool CanSave { get; set; }

        public virtual bool CanAdd { get; set; }

        public bool IsFavorite { get; set; }

        public int ListIndex { get; set; }

        public string Name
        {
            get
            {
                if (_getDisplayName != null)
                {
                    return _getDisplayName(DisplayName);
                }
                return DisplayName;
            }
            set { DisplayName = value; }
        }

        public string Description
        {
            get
            {
                if (_getDescription != null)
                {
                    return _getDescription(_description);
                }
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public void Read(object message, Action<object> callback)
        {
            // Calls ReadAction directly, so a delegate must be assigned before Read is used.
            ReadAction(message, callback);
        }

        public virtual void Reset()
        {
        }

        public virtual void Save()
        {
        }

        public virtual void Add()
        {
        }

        public void Write(object message, Action<object> callback)
        {
            // Unlike Read, a missing WriteAction turns Write into a silent no-op.
            if (WriteAction != null)
                WriteAction(message, callback);
        }

        public virtual bool Back()
        {
            return false;
        }

        public virtual bool CanDisplayTag(M1TagConfigurationReadResponse contents)
        {
            return false;
        }

        public virtual void DisplayTag(M1TagConfigurationReadResponse contents)
        {
        }

        public abstract void Write();

        public void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);

            if (message.Change.Equals(CultureChangeMessage.ChangeType.Changed))
            {
                // An empty property name tells bindings that all properties changed, so Header,
                // Name and the other text re-read their resources.
                NotifyOfPropertyChange(string.Empty);
            }                    
        }

        public abstract void OnTagWriterStateChanged(ITransponderInfo transponderInfo);

        public override void Dispose(bool disposing, bool disposed)
        {
            // The null check and reset stop repeated Dispose calls from unsubscribing again before
            // the base cleanup runs.
            if (_messenger != null)
            {
                _messenger.Unsubscribe(this);

                _messenger = null;
            }

            base.Dispose(disposing, disposed);
        }
    }
}
