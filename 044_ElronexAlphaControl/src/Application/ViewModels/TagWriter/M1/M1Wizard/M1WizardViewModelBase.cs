/*
 * Provides a generic step wizard built on a Caliburn.Micro conductor with one active item.
 * ListIndex tracks the current step, and the subclass's GetViewModelOfIndex builds each step's
 * view model. The first step is created when a view first attaches. Next builds and activates the
 * following step. Back closes the active step, and BackTo reactivates a step that is already open.
 * Each activation or deactivation re-raises the caption, description and step-number notices. The
 * instance subscribes to the event aggregator in its constructor and unsubscribes once on dispose
 * or finalization.
 */
using System;
using System.Security.Permissions;
using Caliburn.Micro;
using Elronex.AlphaControl.Application.ViewModels.Dialogs;
using Elronex.Library;
using NLog;

namespace Elronex.AlphaControl.Application.ViewModels.TagWriter.M1.M1Wizard
{
    public abstract class M1WizardViewModelBase<T> : Conductor<T>.Collection.OneActive, IM1WizardSubViewModel where T : class, IM1WizardViewModel
    {
        protected Logger Logger { get; private set; }
        protected IEventAggregator _messenger;
        bool _disposed = false;

        public abstract int TotalSteps { get; }

        protected M1WizardViewModelBase(IEventAggregator messenger)
        {
            this.Logger = NLogManager.GetLogger(this.GetType());
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);
            _messenger = messenger;
            // The subscription holds this instance in the aggregator until Dispose removes it.
            _messenger.Subscribe(this);

            ListIndex = 0;
        }

        ~M1WizardViewModelBase()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            // Passes the current disposed flag, so a wizard that has already been disposed skips
            // the cleanup.
            Dispose(false, _disposed);
        }

        public void Dispose()
        {
            Dispose(true, _disposed);
        }

        public int ListIndex { get; protected set; }

        protected abstract T GetViewModelOfIndex(int index);

        public string Caption
        {
            get { return ActiveItem?.Caption; }
        }

        public string Description
        {
            get { return ActiveItem?.Description; }
        }

        public int CurrentStep
        {
            // Converts the zero-based index to a one-based step number. For example, ListIndex 0
            // shows step 1.
            get { return ListIndex+1; }
        }

        public IM1WizardOwner M1WizardOwner { get; private set; }

        protected virtual T CreateInitialView()
        {
            return GetViewModelOfIndex(ListIndex);
        }

        protected override void OnViewAttached(object view, object context)
        {
            base.OnViewAttached(view, context);

            // Creates the first step only when nothing is active yet, so attaching another view
            // does not reset a wizard already in progress.
            if (ActiveItem == null)
            {
                var viewModel = CreateInitialView();
                if (viewModel != null)
                    ActivateItem(viewModel);
            }
        }

        public override void DeactivateItem(T item, bool close)
        {
            base.DeactivateItem(item, close);
            UpdateStepProperties();
        }

        public virtual bool CanGoBack
        {
            get { return Items.Count > 1; }
        }

        public bool Next()
        {
            // Refuses to go past the last step. For example, with TotalSteps 5 and ListIndex 4, 4
            // + 1 = 5 returns false.
            if (ListIndex + 1 == TotalSteps)
                return false;

            ListIndex++;
            // Each advance builds a new view model rather than reusing one from Items.
            SwitchTo(GetViewModelOfIndex(ListIndex));
            return true;
        }

        public virtual bool Back()
        {
            if (this.CanGoBack)
            {
                // Closing the active item removes it from the conductor's Items, which lowers the
                // count that CanGoBack checks.
                this.DeactivateItem(this.ActiveItem, true);
                NotifyOfPropertyChange(() => CanGoBack);
                return true;
            }
            return false;
        }

        public virtual void BackTo(int index)
        {
            // Only steps still in Items can be reached. Later open steps stay in Items after the
            // jump.
            if (index < Items.Count)
            {
                ListIndex = index;
                var viewModel = Items[index];
                ActivateItem(viewModel);
            }
        }

        public void SwitchTo(T viewModel)
        {
            this.ActivateItem(viewModel);
        }

        public override void ActivateItem(T item)
        {
            base.ActivateItem(item);
            NotifyOfPropertyChange(() => CanGoBack);
            // Re-raising the step notices after each activation keeps the caption, description and
            // step number in line with the new active item.
            UpdateStepProperties();
        }

        protected virtual void UpdateStepProperties()
        {
            NotifyOfPropertyChange(() => Caption);
            NotifyOfPropertyChange(() => Description);
            NotifyOfPropertyChange(() => CurrentStep);
        }

        protected virtual void Dispose(bool disposing, bool disposed)
        {
            // The disposed flag makes the unsubscribe run at most once, even when Dispose and the
            // finalizer both run.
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

        public void Initialize(IM1WizardOwner transferOwner)
        {
            // Stores the owner that steps and callers reach through M1WizardOwner. It is null
            // until this is called.
            this.M1WizardOwner = transferOwner;
        }

    }
}
