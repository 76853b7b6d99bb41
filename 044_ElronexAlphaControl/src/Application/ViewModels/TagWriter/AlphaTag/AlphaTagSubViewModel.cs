/*
 * Base class of the tag-writer rows. The host can set ReadAction and WriteAction; Read and
 * Write(object) invoke them when they are set, and subclasses build their messages and pass them
 * to Write(object). Name and Description come from delegates set by subclasses. A culture change
 * message from the event aggregator raises a notification for all properties, so these texts
 * refresh. Dispose unsubscribes from the aggregator.
 */
using System;
using System.ComponentModel.Composition;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.AlphaTag
{
    using System.Runtime.CompilerServices;
    using Caliburn.Micro;
    using Elronex.AlphaControl.Application.Messages;
    using Elronex.AlphaControl.Properties;
    using Elronex.Library.Extensions;

    public abstract class AlphaTagSubViewModel : ViewModelBase, IAlphaTagSubViewModel, IHandle<CultureChangeMessage>
    {
        protected IEventAggregator _messenger;

        /// <summary>
        /// Receives the base DisplayName and returns the shown name. The shown subclasses ignore
        /// the argument and return a resource string, so the name follows the current culture.
        /// </summary>
        protected Func<string, string> _getDisplayName;

        protected Func<string, string> _getDescription;

        private string _description;

        private bool _canWrite;

        /// <summary>
        /// Subscribes for culture change messages. Rows start non-resettable and writeable until a
        /// subclass changes that.
        /// </summary>
        [ImportingConstructor]
        public AlphaTagSubViewModel(IEventAggregator messenger)
        {
            _messenger = messenger;
            _messenger.Subscribe(this);
            CanReset = false;
            this.IsWriteableMessage = true;
        }

        public abstract void Write();

        #region Implementation of IAlphaTagSubViewModel
        public Action ReadAction { get; set; }

        public Action<object> WriteAction { get; set; }

        public Action<object> ResetAction { get; set; }

        public bool IsWriteableMessage { get; set; }

        /// <summary>
        /// True only when the row is a writeable message and has been enabled. The setter raises a
        /// notification only on an actual change.
        /// </summary>
        public virtual bool CanWrite
        {
            get
            {
                return IsWriteableMessage && _canWrite;
            }

            set
            {
                if (_canWrite != value)
                {
                    _canWrite = value; 
                    this.NotifyOfPropertyChange(() => CanWrite);
                }
            }
        }

        public bool CanReset { get; set; }

        public bool IsFavorite { get; set; }

        public int ListIndex { get; set; }

        public string Name
        {
            get
            {
                if (_getDisplayName != null)
                    return _getDisplayName(base.DisplayName);

                return base.DisplayName;
            }

            set
            {
                base.DisplayName = value;
            }
        }

        public string Description
        {
            get
            {
                if (_getDescription != null)
                    return _getDescription(_description);

                return _description;
            }

            set
            {
                _description = value;
            }
        }

        public void Read()
        {
            if (ReadAction != null)
                ReadAction();
        }

        public virtual void Reset()
        {
        }

        public void Write(object message)
        {
            // Without a WriteAction the message is silently dropped.
            if (WriteAction != null)
                WriteAction(message);
        }

        public virtual void SetData(object messageData)
        {
        }

        #endregion

        #region Implementation of IHandle<CultureChangeMessage>

        public void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);

            // An empty property name tells bindings that every property changed, so Name and
            // Description are read again in the new culture.
            if (message.Change.Equals(CultureChangeMessage.ChangeType.Changed))
                this.NotifyOfPropertyChange(string.Empty); // Notify all properties changed as CultureInfo is active
        }

        #endregion

        #region Overrides of ViewModelBase

        public override void Dispose(bool disposing, bool disposed)
        {
            // Clearing the field makes a second Dispose skip the unsubscribe.
            if (_messenger != null)
            {
                _messenger.Unsubscribe(this);
                _messenger = null;
            }

            base.Dispose(disposing, disposed);
        }

        #endregion
    }
}
