/*
 * Provides the conductor base for every M1 tag page. Each page owns a stack of detail views of
 * type T, with one active, and forwards tag writer state, write requests and read results to that
 * active view. CreateInitialView builds the first view lazily when a view attaches; later views
 * arrive through ActivateItem or SwitchTo, and Back closes the current one to return to an earlier
 * one. Each activation sends the current transponder info to the new item, re-announces all Can*
 * flags and hooks the item's CanWriteChanged event, which DeactivateItem unhooks. The class
 * subscribes to the event aggregator for culture changes and unsubscribes on dispose.
 */
using System;
using System.Linq.Expressions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Messages;
using Elronex.Device.SLS.TagWriter.Messages;
using Elronex.Device.TagWriter.Messages;
using Elronex.Library;
using NLog;
using Tag.MultiIsoInterface.Interfaces;
using Tag.MultiIsoInterface.Tag;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1
{
    public abstract class M1TagViewModelBase<T> :
     Conductor<T>.Collection.OneActive, IM1TagSubViewModel, IHandle<CultureChangeMessage>
     where T: class, IM1TagDetailsViewModel
    {
        protected IEventAggregator _messenger;
        /// <summary>
        /// Last transponder reported by the tag writer; null means no tag, which makes
        /// IsTagAvailable and therefore CanWrite false.
        /// </summary>
        protected ITransponderInfo _transponderInfo;
        /// <summary>
        /// Set once cleanup has run; both Dispose() and the finalizer pass it in, so sequential
        /// calls clean up only once.
        /// </summary>
        private bool _disposed;


        /// <summary>
        /// Called from OnViewAttached only while no item is active; returning null leaves the page
        /// empty.
        /// </summary>
        protected abstract T CreateInitialView();

        public abstract string Header { get; }
        public abstract bool CanSave { get; }
        public abstract bool CanEdit { get; }
        public abstract bool AllowsSave { get; }
        public abstract bool CanAdd { get; }
        public abstract bool CanReset { get; }

        public abstract void Reset();

        public abstract void Add();
        public abstract void Save();
        public abstract void Edit();

        protected Logger Logger { get; private set; }

        public virtual bool IsLicensed
        {
            get
            {
                return true;
            }
        }

        public virtual bool IsWriteableMessage
        {
            get { return true; }
        }

        public int ListIndex { get; protected set; }

        /// <summary>
        /// Stores the info before forwarding, so items activated later also receive it; the ?.
        /// skips forwarding when nothing is active.
        /// </summary>
        public virtual void OnTagWriterStateChanged(ITransponderInfo transponderInfo)
        {
            _transponderInfo = transponderInfo;

            (ActiveItem as IM1TagDetailsViewModel)?
                .OnTagWriterStateChanged(_transponderInfo);

            NotifyOfPropertyChange(() => CanWrite);
        }

        protected IM1TagsViewModelFactory ViewModelFactory { get; private set; }

        protected M1TagViewModelBase(IM1TagsViewModelFactory viewModelFactory, IEventAggregator messenger)
        {
            // The logger is named after the runtime type, so each derived page logs under its own
            // class name.
            Logger = NLogManager.GetLogger(GetType());

            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);

            _messenger = messenger;
            _messenger.Subscribe(this);

            ViewModelFactory = viewModelFactory;
        }

        ~M1TagViewModelBase()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);

            // Passes disposing as false, but the shared cleanup still unsubscribes from the
            // aggregator if that has not happened yet.
            Dispose(false, _disposed);
        }

        public void Dispose()
        {
            Dispose(true, _disposed);
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);

            // Only the first attachment creates a view; reattaching keeps the current stack and
            // active item.
            if (ActiveItem == null)
            {
                var initialItem = CreateInitialView();
                if (initialItem != null)
                {
                    ActivateItem(initialItem);
                }
            }
        }

        public M1TagConfigurationWriteRequest TagForWriting
        {
            get
            {
                if (ActiveItem != null)
                {
                    return ActiveItem.TagForWriting;
                }
                return null;
            }
        }

       public virtual string Name
        {
            get { return DisplayName; }
        }

        public virtual bool CanGoBack
        {
            // More than one item means there is an earlier view to return to; the initial view
            // alone cannot be left.
            get { return Items.Count > 1; }
        }

        /// <summary>
        /// Subclasses may narrow or replace this; the default requires an active item that can
        /// write and an ISO15693 tag.
        /// </summary>
        public virtual bool CanWrite
        {
            get
            {
                return
                    ActiveItem != null &&
                    ActiveItem.CanWrite &&
                    IsTagAvailable;
            }
        }

        public virtual bool IsTagAvailable
        {
            get
            {
                return
                    _transponderInfo != null &&
                    _transponderInfo.TransponderType == TransponderType.ISO15693;
            }
        }

        public string Description { get; set; }

        /// <summary>
        /// Explicit implementation with its own storage, so code working through IM1TagSubViewModel
        /// reads and sets this value, not the public IsWriteableMessage that always returns true.
        /// </summary>
        bool IM1TagSubViewModel.IsWriteableMessage { get; set; }

        public bool IsFavorite { get; set; }

        public Action<object, Action<object>> ReadAction { get; set; }
        public Action<object, Action<object>> WriteAction { get; set; }

        public virtual bool Back()
        {
            if (CanGoBack)
            {
                // Closing the active item removes it from Items and the conductor activates a
                // remaining item; this override also unhooks the closed item's CanWriteChanged
                // handler.
                DeactivateItem(ActiveItem, true);

                // The newly active item may hold stale tag state, so it is refreshed with the
                // current transponder info.
                ActiveItem?.OnTagWriterStateChanged(_transponderInfo);

                // Every Can* flag depends on the active item, so each one is re-announced for
                // bound buttons.
                NotifyOfPropertyChange(() => CanGoBack);
                NotifyOfPropertyChange(() => CanAdd);
                NotifyOfPropertyChange(() => CanReset);
                NotifyOfPropertyChange(() => CanWrite);
                NotifyOfPropertyChange(() => CanSave);
                NotifyOfPropertyChange(() => AllowsSave);
                NotifyOfPropertyChange(() => CanEdit);


                return true;
            }
            return false;
        }

        public virtual bool CanDisplayTag(M1TagConfigurationReadResponse contents)
        {
            return false;
        }

        public virtual void DisplayTag(M1TagConfigurationReadResponse contents)
        {
        }

        public void SwitchTo(T viewModel)
        {
            ActivateItem(viewModel);
        }

        /// <summary>
        /// Attached to each activated item so that changes in its write state reach this page's
        /// CanWrite and CanSave.
        /// </summary>
        private void NotifyCanWriteChanged(object sender, EventArgs args)
        {
            NotifyOfPropertyChange(() => CanWrite);
            NotifyOfPropertyChange(() => CanSave);
        }

        /// <summary>
        /// Base activation sets ActiveItem first, so the notifications raised afterwards see the
        /// new item; item is dereferenced and must not be null.
        /// </summary>
        public override void ActivateItem(T item)
        {

            base.ActivateItem(item);

            item.OnTagWriterStateChanged(_transponderInfo);


            NotifyOfPropertyChange(() => CanGoBack);
            NotifyOfPropertyChange(() => CanAdd);
            NotifyOfPropertyChange(() => CanReset);
            NotifyOfPropertyChange(() => CanWrite);
            NotifyOfPropertyChange(() => CanSave);
            NotifyOfPropertyChange(() => AllowsSave);
            NotifyOfPropertyChange(() => CanEdit);

            // Paired with the removal in DeactivateItem.
            item.CanWriteChanged += NotifyCanWriteChanged;
        }

        public override void DeactivateItem(T item, bool close)
        {
            base.DeactivateItem(item, close);

            item.CanWriteChanged -= NotifyCanWriteChanged;
        }

        public virtual void Handle(CultureChangeMessage message)
        {
            Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);

            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                // An empty name signals that all properties changed, which refreshes localised
                // headers and names.
                NotifyOfPropertyChange(string.Empty);
            }
        }

        protected virtual void Dispose(bool disposing, bool disposed)
        {
            // Unsubscribes once and records _disposed, so later calls through Dispose() or the
            // finalizer do nothing.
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
        /// <summary>
        /// Does nothing by default; pages that write override it to send their detail view's
        /// request.
        /// </summary>
        public virtual void Write()
        {
        }

        public void SetData(object messageData)
        {
        }
    }


     

}
