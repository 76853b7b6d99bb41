/*
 * Abstract conductor that holds a collection of transfer pages, keeps one of them active, and goes
 * back by closing the active page. The constructor subscribes the instance to the event aggregator
 * so that culture changes refresh every binding, and Dispose or the finalizer unsubscribes it. The
 * first page comes from CreateInitialView when a view is attached and nothing is active yet. Later
 * pages arrive through SwitchTo, and CanGoBack is raised again after each activation or back step.
 */
namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.ConfigTransfer
{
    using System;

    using Caliburn.Micro;

    using NLog;

    using Elronex.AlphaControl.Application.Messages;
    using Elronex.Library;

    public abstract class M1ConfigTransferViewModelBase<T> : Conductor<T>.Collection.OneActive, IM1ConfigTransferSubViewModel, IHandle<CultureChangeMessage>, IDisposable
        where T : class, IM1ConfigTransferDetailsViewModel
    {
        // Protected Fields.

        protected IEventAggregator _messenger;

        // Private Fields.

        private bool _disposed;

        // Protected Constructors.

        protected M1ConfigTransferViewModelBase(IM1ConfigTransferViewModelFactory viewModelFactory, IEventAggregator messenger)
        {
            this.Logger = NLogManager.GetLogger(this.GetType());
            this.Logger.Trace("Creating ViewModel \"{0}\"", this.GetType().FullName);

            this._messenger = messenger;
            // Registers this instance so Handle receives CultureChangeMessage until Dispose
            // unsubscribes it.
            this._messenger.Subscribe(this);

            this.ViewModelFactory = viewModelFactory;
        }

        // Destructor.

        ~M1ConfigTransferViewModelBase()
        {
            //// comment: The destructor has been implemented because if Dispose() is not called we still want to execute the same code Dispose() will execute.

            this.Logger.Trace("Finishing ViewModel \"{0}\"", this.GetType().FullName);
            // Passes the current flag, so a finalizer that runs after an explicit Dispose does
            // nothing.
            this.Dispose(false, this._disposed);
        }

        // Public Properties.

        public abstract string Caption { get; }

        public abstract string Description { get; }

        public abstract string Header { get; }

        public int ListIndex { get; protected set; }

        public virtual string Name => this.DisplayName;

        public virtual bool IsWriteableMessage => false;

        /// <summary>
        /// Going back needs at least two pages: with only the initial view, Count is 1 and Back
        /// refuses.
        /// </summary>
        public virtual bool CanGoBack => this.Items.Count > 1;

        // Protected Properties.

        protected IM1ConfigTransferViewModelFactory ViewModelFactory { get; private set; }

        protected NLog.Logger Logger { get; private set; }

        // Public Methods.

        public void Dispose()
        {
            this.Dispose(true, this._disposed);
        }

        public virtual bool Back()
        {
            if (this.CanGoBack)
            {
                // Closing with true removes the active page from Items, so Count drops by one
                // before the change notice updates any bound back control.
                this.DeactivateItem(this.ActiveItem, true);
                this.NotifyOfPropertyChange(() => this.CanGoBack);
                return true;
            }

            return false;
        }

        public virtual void SelectionChanged(bool hasSelection)
        {
        }

        public virtual void SearchCompleted()
        {
        }

        public void SwitchTo(T viewModel) => this.ActivateItem(viewModel);

        public override void ActivateItem(T item)
        {
            base.ActivateItem(item);
            // Activation can add the item to Items and so change Count, which is why CanGoBack is
            // raised again.
            this.NotifyOfPropertyChange(() => this.CanGoBack);
        }

        public virtual void Handle(CultureChangeMessage message)
        {
            this.Logger.Trace("Handling message \"{0}\": {1}", message.GetType(), message.Change);
            if (message.Change == CultureChangeMessage.ChangeType.Changed)
            {
                // An empty property name signals that every property changed, so all bound texts
                // re-read for the new culture.
                this.NotifyOfPropertyChange(string.Empty);
            }
        }

        // Protected Methods.

        protected abstract T CreateInitialView();

        protected virtual void Dispose(bool disposing, bool disposed)
        {
            if (!disposed)
            {
                // Clearing the field after unsubscribing makes sure the unsubscribe happens only
                // once.
                if (this._messenger != null)
                {
                    this._messenger.Unsubscribe(this);
                    this._messenger = null;
                }

                this._disposed = true;
            }
        }

        // Overriden Methods.

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);

            // Only an empty conductor gets the initial page, so attaching a view again keeps the
            // current page instead of resetting it.
            if (this.ActiveItem == null)
            {
                var viewModel = this.CreateInitialView();
                // A derived class may return null to start without any page.
                if (viewModel != null)
                {
                    this.ActivateItem(viewModel);
                }
            }
        }
    }
}
