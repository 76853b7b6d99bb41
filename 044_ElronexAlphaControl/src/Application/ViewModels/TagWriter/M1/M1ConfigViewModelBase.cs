/*
 * Hosts one active M1 config sub-view at a time and keeps earlier ones in Items as a back stack.
 * The first time a view is attached and nothing is active, the initial view is created. SwitchTo
 * activates a new item on top, and Back closes the active one. Each activation hooks the child's
 * CanWriteChanged so that CanWrite and CanSave notifications are raised again here; deactivation
 * unhooks it. The aggregator subscription starts in the constructor and ends on Dispose. A culture
 * change refreshes all bindings.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    using System;
    using System.Diagnostics;
    using Caliburn.Micro;
    using Elronex.AlphaControl.Application.Messages;
    using Elronex.AlphaControl.Domain.Models;
    using Elronex.AlphaControl.Properties;
    using NLog;

    public abstract class M1ConfigViewModelBase<T> :
        Conductor<T>.Collection.OneActive, IM1ConfigSubViewModel, IHandle<CultureChangeMessage>, IDisposable
    where T : class, IM1ConfigDetailsViewModel
    {
        #region Fields

        /// <summary>
        /// Set to null after unsubscribing so that later disposal paths skip the unsubscribe.
        /// </summary>
        protected IEventAggregator _messenger = null;
        bool _disposed = false;
        #endregion

        #region ViewModel Abstract Methods

        protected abstract T CreateInitialView();

        #endregion

        #region ViewModel Abstract Properties

        public abstract string Header { get; }

        public abstract bool CanSave { get; }

        public abstract bool CanEdit { get; }

        public abstract bool CanAdd { get; }

        public abstract bool CanReset { get; }

        public abstract void Reset();

        public abstract void Add();

        public abstract void Save();

        public abstract void Edit();

        public abstract bool CanDisplayConfig(M1ConfigModel contents);
        public abstract void DisplayConfig(M1ConfigModel contents);

        #endregion ViewModel Properties
        
        /// <summary>
        /// Gets or sets the logger.
        /// </summary>
        /// <value>The logger.</value>
        protected Logger Logger { get; private set; }

        /// <summary>
        /// Allows the writing of arbitrary messages to queue to device.
        /// </summary>
        public virtual bool IsWriteableMessage
        {
            get
            {
                return false;
            }
        }

        public int ListIndex { get; protected set; }

        protected IM1ConfigViewModelFactory ViewModelFactory { get; private set; }

        protected M1ConfigViewModelBase(IM1ConfigViewModelFactory viewModelFactory, IEventAggregator messenger)
        {
            Logger = Library.NLogManager.GetLogger(GetType());
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);

            _messenger = messenger;
            // The subscription lasts from construction until Dispose or the finalizer runs.
            _messenger.Subscribe(this);
            ViewModelFactory = viewModelFactory;
        }

        ~M1ConfigViewModelBase()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            // The disposing flag is not consulted in Dispose(bool, bool), so the finalizer path
            // also unsubscribes.
            Dispose(false, _disposed);
        }

        public void Dispose()
        {
            // Passes the current _disposed value, so a second call does nothing.
            Dispose(true, _disposed);
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
            // Only when nothing is active, so attaching a view again keeps the existing stack and
            // the current screen.
            if (ActiveItem == null)
            {
                var item = CreateInitialView();
                if (item != null)
                {
                    ActivateItem(item);
                }
            }
        }

        public M1ConfigModel Config
        {
            get
            {
                // Null when no item is active.
                return ActiveItem?.Config;
            }
        }

        #region IViewModelTabWriter Members

        /// <summary>
        /// Gets the name of the Object.
        /// </summary>
        /// <returns>A string that can be used to identify Object.</returns>
        public virtual string Name
        {
            get { return DisplayName; }
        }
        /// <summary>
        /// To determine if the current view can move back to a previous one.
        /// </summary>
        public virtual bool CanGoBack
        {
            get
            {
                // The first item is the floor of the stack. With one item, Back returns false and
                // leaves it active.
                return Items.Count > 1;
            }
        }

        /// <summary>
        /// This is canWrite of the sub view model
        /// </summary>
        public virtual bool CanWrite
        {
            get
            {
                if (ActiveItem != null && ActiveItem.CanWrite)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Event notes that can write state has change
        /// </summary>
        public event EventHandler<CanWriteEventArgs> CanWriteChanged;

        /// <summary>
        /// Called when [can write changed].
        /// </summary>
        /// <param name="canWrite">if set to <c>true</c> [can write].</param>
        private void OnCanWriteChanged(bool canWrite)
        {
            if (CanWriteChanged != null)
            {
                CanWriteChanged(this, new CanWriteEventArgs(canWrite));
            }
        }

        /// <summary>
        /// To move back to previous view model.
        /// </summary>
        /// <returns></returns>
        public virtual bool Back()
        {
            if (CanGoBack)
            {
                // Closing removes the item from Items, and the OneActive conductor activates a
                // remaining neighbour. For example, with [home, details, edit], Back shows
                // details, a second Back shows home, and a third returns false.
                DeactivateItem(ActiveItem, true);
                NotifyOfPropertyChange(() => CanGoBack);
                NotifyOfPropertyChange(() => CanAdd);
                NotifyOfPropertyChange(() => CanReset);
                NotifyOfPropertyChange(() => CanWrite);
                NotifyOfPropertyChange(() => CanSave);
                NotifyOfPropertyChange(() => CanEdit);
                return true;
            }

            return false;
        }

        /// <summary>
        /// To switch to a particular view model.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public void SwitchTo(T viewModel)
        {
            // The conductor adds an item it has not seen yet to Items, so Back can later return to
            // the view that was active before.
            ActivateItem(viewModel);
        }

        #endregion IViewModelTabWriter Members

        private void NotifyCanWriteChanged(object sender, EventArgs args)
        {
            // The value in the event args is ignored; bindings re-read CanWrite and CanSave from
            // the active item.
            NotifyOfPropertyChange(() => CanWrite);
            NotifyOfPropertyChange(() => CanSave);
        }

        public override void ActivateItem(T item)
        {
            // The base call runs first so the notifications below read the toolbar flags of the
            // new ActiveItem.
            base.ActivateItem(item);
            NotifyOfPropertyChange(() => CanGoBack);
            NotifyOfPropertyChange(() => CanAdd);
            NotifyOfPropertyChange(() => CanReset);
            NotifyOfPropertyChange(() => CanWrite);
            NotifyOfPropertyChange(() => CanSave);
            NotifyOfPropertyChange(() => CanEdit);
            // Hooked after activation; DeactivateItem removes the handler again.
            item.CanWriteChanged += NotifyCanWriteChanged;
        }

        public override void DeactivateItem(T item, bool close)
        {
            base.DeactivateItem(item, close);
            item.CanWriteChanged -= NotifyCanWriteChanged;
        }

        /// <summary>
        /// Handles a message from the messaging aggregator.
        /// </summary>
        /// <param name="message">The message object.</param>
        public virtual void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);
            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                // An empty property name tells bindings that every property changed, so Header and
                // Name re-read their localized resources.
                NotifyOfPropertyChange(string.Empty);                
            }
        }

        protected virtual void Dispose(bool disposing, bool disposed)
        {
            // Guards against a second run; the work happens only once per instance.
            if (!disposed)
            {
                if (_messenger != null)
                {
                    _messenger.Unsubscribe(this);
                    _messenger = null;
                }

                _disposed = true;
            }
        }
    }
    
    /// <summary>
    /// Carries the child's new write state to listeners of CanWriteChanged.
    /// </summary>
    public class CanWriteEventArgs : EventArgs
    {
        public bool CanWrite { get; private set; }

        public CanWriteEventArgs(bool canWrite)
        {
            CanWrite = canWrite;
        }
    }
}
