/*
 * Abstract conductor that each G1 tag tab builds on: it holds a set of child detail view models
 * with one active, and exposes the active child's TagForWriting and CanWrite to the tag writer.
 * Read and write requests leave through the RequestRead and RequestWrite events, which the owner
 * handles, and the device state arrives through OnTagWriterStateChanged and gates CanWrite. The
 * first child is created by CreateInitialView when a view first attaches. Later children are
 * pushed with SwitchTo and popped with Back, and each push or pop re-raises the Can*
 * notifications. The instance subscribes to the event aggregator on construction and unsubscribes
 * on Dispose.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq.Expressions;
using System.Timers;
using System.Windows;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.Coroutines;
using Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag.RadioConfigTags;
using Elronex.AlphaControl.Domain.Exceptions;
using Elronex.AlphaControl.Domain.Models;
using Elronex.AlphaControl.Domain.Models.G1TagModels;
using Elronex.AlphaControl.Domain.ProtoNetMapper;
using Elronex.AlphaService.Database;
using Elronex.Device.G1.TagWriter.Messages;
using Elronex.Library;
using Elronex.Library.Extensions;


namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.G1Tag
{
    public abstract class G1TagViewModelBase<T> : Conductor<T>.Collection.OneActive, IG1TagSubViewModel, IDisposable where T : class, IG1TagDetailsViewModel
    {
        protected IEventAggregator _messenger;
        private bool _disposed;
        /// <summary>
        /// Backing delegates for the explicit events below; they are null while nobody subscribes.
        /// </summary>
        private EventHandler<WriteRequestEventArgs> _requestWriteHandler;
        private EventHandler<ReadRequestEventArgs> _requestReadHandler;
        /// <summary>
        /// Last device state reported by the tag writer; CanWrite compares it to StateForWriting.
        /// </summary>
        protected G1TagWriterStateChanged.DeviceState _state;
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
        public abstract bool CanDisplayTag(G1TagContents contents, bool forceDisplay);
        public abstract void DisplayTag(G1TagContents contents);

        public event EventHandler<WriteRequestEventArgs> RequestWrite {
            add { _requestWriteHandler += value; }
            remove {_requestWriteHandler -= value;}
        }
        protected void RequestToWrite(G1TagContents toWrite)
        {
            RequestToWrite(toWrite, null);
        }
        /// <summary>
        /// If no handler is attached, the request is silently dropped and callActionOnSuccess is
        /// never run.
        /// </summary>
        protected void RequestToWrite(G1TagContents toWrite, Action callActionOnSuccess)
        {
            if (_requestWriteHandler != null)
            {
                _requestWriteHandler(this, new WriteRequestEventArgs(toWrite, callActionOnSuccess));
            }
        }

        public event EventHandler<ReadRequestEventArgs> RequestRead {
            add { _requestReadHandler += value; }
            remove { _requestReadHandler -= value; }
        }
        protected void RequestARead(){
            if (_requestReadHandler != null)
            {
                _requestReadHandler(this, new ReadRequestEventArgs(null));
            }
        }
        /// <summary>
        /// Same as above, but passes a callback for the read response. With no RequestRead
        /// subscriber nothing happens.
        /// </summary>
        protected void RequestARead(Action<G1TagDataResponse> callbackActionOnSuccess){
            if (_requestReadHandler != null)
            {
                _requestReadHandler(this, new ReadRequestEventArgs(callbackActionOnSuccess));
            }
        }

        protected NLog.Logger Logger { get; private set; }

        public virtual bool IsWriteableMessage
        {
            get { return true; }
        }
        public int ListIndex { get; protected set; }
        public G1TagWriterStateChanged.DeviceState StateForWriting { get; protected set; }
        /// <summary>
        /// Stores the state and re-raises CanWrite so bound write controls follow the device.
        /// </summary>
        public virtual void OnTagWriterStateChanged(G1TagWriterStateChanged.DeviceState state){
            _state = state;
            NotifyOfPropertyChange(() => CanWrite);
        }
        protected IG1TagsViewModelFactory ViewModelFactory { get; private set; }

        /// <summary>
        /// <see cref="IDisposable" />
        /// </summary>
        protected G1TagViewModelBase(IG1TagsViewModelFactory viewModelFactory, IEventAggregator messenger)
        {
            // The logger is named after the concrete subclass type, not this base type.
            Logger = NLogManager.GetLogger(GetType());
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);
            _messenger = messenger;
            // Dispose undoes this subscription.
            _messenger.Subscribe(this);
            ViewModelFactory = viewModelFactory;
        }
        /// <summary>
        ///  <see cref="IDisposable" />
        /// </summary>
        ~G1TagViewModelBase()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            // Passes the current _disposed flag, so a finaliser run after an explicit Dispose does
            // nothing.
            Dispose(false, _disposed);
        }

        /// <summary>
        ///  <see cref="IDisposable" />
        /// </summary>
        public void Dispose()
        {
            Dispose(true, _disposed);
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);
            // Only the first attach with no active child creates the initial view; later attaches
            // keep the current children. A null initial view leaves the conductor empty, so
            // TagForWriting is null and CanWrite is false.
            if (ActiveItem == null)
            {
                T initialView = CreateInitialView();
                if(initialView != null)
                {
                    ActivateItem(initialView);
                }
            }
        }

        public G1TagContents TagForWriting
        {
            get { return (ActiveItem != null) ? ActiveItem.TagForWriting : null; }
        }
        public virtual string Name { get { return DisplayName; } }
        /// <summary>
        /// More than one item means there is an earlier child to return to. For example, details
        /// followed by edit gives Count 2, so Back is allowed.
        /// </summary>
        public virtual bool CanGoBack{get { return Items.Count > 1; }}
        public virtual bool CanWrite
        {
            get{
                // All three conditions must hold: there is an active child, the child itself can
                // write, and the device is in the state this tab needs, for example
                // TransponderFoundG1.
                if (ActiveItem != null && ActiveItem.CanWrite && _state == StateForWriting) {
                    return true;
                }
                return false;
            }
        }
        public virtual bool Back()
        {
            if (CanGoBack)
            {
                // Closing the active child removes it from Items, so Count drops by one. Every
                // Can* value depends on which child is now active, so all of them are re-raised.
                DeactivateItem(ActiveItem, true);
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

        public void SwitchTo(T viewModel)
        {
            ActivateItem(viewModel);
        }

        /// <summary>
        /// Attached to each activated child's CanWriteChanged so that this tab's CanWrite and
        /// CanSave follow the child.
        /// </summary>
        private void NotifyCanWriteChanged(object sender, EventArgs args)
        {
            NotifyOfPropertyChange(() => CanWrite);
            NotifyOfPropertyChange(() => CanSave);
        }

        public override void ActivateItem(T item)
        {
            base.ActivateItem(item);
            NotifyOfPropertyChange(() => CanGoBack);
            NotifyOfPropertyChange(() => CanAdd);
            NotifyOfPropertyChange(() => CanReset);
            NotifyOfPropertyChange(() => CanWrite);
            NotifyOfPropertyChange(() => CanSave);
            NotifyOfPropertyChange(() => AllowsSave);
            NotifyOfPropertyChange(() => CanEdit);
            // DeactivateItem removes this handler, so a closed child no longer drives this tab's
            // notifications.
            item.CanWriteChanged += NotifyCanWriteChanged;
        }

        public override void DeactivateItem(T item, bool close)
        {
            base.DeactivateItem(item, close);
            item.CanWriteChanged -= NotifyCanWriteChanged;
        }

        /// <summary>
        /// <see cref="IDisposable" />
        /// </summary>
        protected virtual void Dispose(bool disposing, bool disposed)
        {
            if (!disposed)
            {
                // Nulling the messenger means a second call skips the unsubscribe.
                if (_messenger != null) {
                    _messenger.Unsubscribe(this);
                    _messenger = null;
                }
                _disposed = true;
            }
        }
    }
}
