/*
 * Conductor with one active child that steps through its Items like a wizard. Next and Back skip
 * INavigationChild items whose CanNavigateTo is false and accept any other item as is. Stepping
 * past the last item calls Accept, which forwards to EditShell.Accept. Stepping before the first
 * item cancels the EditShell instead. Dispose only drops the EditShell reference, guarded by a
 * flag so repeated or finalizer calls do nothing.
 */
using System;
using Caliburn.Micro;
using Elronex.Library;
using NLog;

namespace Elronex.AlphaControl.Application
{
    /// <summary>
    /// Editchild viewmodel
    /// </summary>
    public abstract class EditChildViewModelBase : Conductor<object>.Collection.OneActive, IEditChildViewModelBase
    {
        /// <summary>
        /// Passed by reference into Dispose(bool, ref bool) so overrides set the same flag; once
        /// true, every later Dispose path returns at once.
        /// </summary>
        private bool _disposed;

        protected readonly Logger Logger;

        /// <summary>
        /// Resolved from the locator on every access rather than cached in a field.
        /// </summary>
        protected IEventAggregator Messenger
        {
            get { return _serviceLocator.Resolve<IEventAggregator>(); }
        }

        protected readonly IServiceLocator _serviceLocator;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditChildViewModelBase"/> class.
        /// </summary>
        /// <param name="serviceLocator">The service locator.</param>
        protected EditChildViewModelBase(IServiceLocator serviceLocator)
        {
            // GetType() gives the concrete derived type, so each subclass logs under its own name.
            Logger = NLogManager.GetLogger(GetType());
            Logger.Trace("Creating ViewModel \"{0}\"", GetType().FullName);
            _serviceLocator = serviceLocator;
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="EditChildViewModelBase"/> class.
        /// </summary>
        ~EditChildViewModelBase()
        {
            Logger.Trace("Finishing ViewModel \"{0}\"", GetType().FullName);
            // Runs the same guarded path with disposing false; if Dispose() already ran, the flag
            // makes this call a no-op.
            Dispose(false, ref _disposed);
        }

        #region IEditChild Members

        public IEditShell EditShell { get; set; }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Logger.Trace("Disposing ViewModel \"{0}\"", GetType().FullName);
            Dispose(true, ref _disposed);
        }

        /// <summary>
        /// The base ignores disposing and only clears EditShell; overrides should test and set the
        /// passed flag the same way.
        /// </summary>
        public virtual void Dispose(bool disposing, ref bool disposed)
        {
            if (disposed == true)
            {
                return;
            }

            EditShell = null;

            disposed = true;
        }

        #endregion

        #region INavigationConductor Members

        public virtual void Next(INavigationChild sender)
        {
            // If ActiveItem is not in Items, IndexOf returns -1 and the search starts at index 0.
            var nextItemIndex = Items.IndexOf(ActiveItem) + 1;
            object nextItem = null;
            // Example: Items [A, B, C] with A active and B unable to be navigated to; index 1 is
            // skipped, index 2 is taken and C is activated.
            while (nextItem == null && nextItemIndex < Items.Count)
            {
                var nextNavigationItem = Items[nextItemIndex] as INavigationChild;
                if (nextNavigationItem != null)
                {
                    if (nextNavigationItem.CanNavigateTo)
                    {
                        nextItem = nextNavigationItem;
                    }
                    else
                    {
                        ++nextItemIndex;
                    }
                }
                else
                {
                    nextItem = Items[nextItemIndex];
                }
            }

            // Running off the end finishes the wizard, so EditShell must be set before the last
            // step, because Accept calls it directly.
            if (nextItem == null)
            {
                // we are on the last item, so call accept
                Accept(null);
            }
            else
            {
                ActivateItem(nextItem);
            }
        }

        public virtual void Back(INavigationChild sender)
        {
            object previousItem = null;
            // Reads Items[0] directly, so Back needs at least one child.
            if (ActiveItem == Items[0])
            {
                if (EditShell != null)
                {
                    // if this is the first item then quit the wizard
                    EditShell.Cancel();
                }
            }
            else
            {
                // Mirrors Next, walking downward and skipping children that cannot be navigated
                // to.
                var previousItemIndex = Items.IndexOf(ActiveItem) - 1;
                while (previousItem == null && previousItemIndex >= 0)
                {
                    var previousNavigationItem = Items[previousItemIndex] as INavigationChild;
                    if (previousNavigationItem != null)
                    {
                        if (previousNavigationItem.CanNavigateTo)
                        {
                            previousItem = previousNavigationItem;
                        }
                        else
                        {
                            --previousItemIndex;
                        }
                    }
                    else
                    {
                        previousItem = Items[previousItemIndex];
                    }
                }
                if (previousItem == null)
                {
                    // we are on the first item, so quit the wizard
                    if (EditShell != null)
                    {
                        EditShell.Cancel();
                    }
                }
                else
                {
                    ActivateItem(previousItem);
                }
            }
        }

        public virtual void Accept(INavigationChild sender)
        {
            EditShell.Accept();
        }

        #endregion

        /// <summary>
        /// Besides the base switch, items implementing IActivate get Activate called on them
        /// directly afterwards.
        /// </summary>
        public override void ActivateItem(object item)
        {
            base.ActivateItem(item);

            var activate = item as IActivate;
            if (activate != null)
            {
                activate.Activate();
            }
        }
    }
}
