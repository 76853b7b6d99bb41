// Stand-in for Caliburn.Micro 1.x (WPF; not served): screens, their lifecycle (activate, deactivate, close)
// and the views attached to them.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IHaveDisplayName
    {
        string DisplayName { get; set; }
    }

    public interface IActivate
    {
        bool IsActive { get; }

        void Activate();
    }

    public interface IDeactivate
    {
        void Deactivate(bool close);
    }

    public interface IChild
    {
        object Parent { get; set; }
    }

    public interface IViewAware
    {
        void AttachView(object view, object context = null);

        object GetView(object context = null);
    }

    /// <summary>
    /// Caliburn.Micro's IScreen also extends IGuardClose and IClose, so TryClose and CanClose are
    /// not available in this stub.
    /// </summary>
    public interface IScreen : IHaveDisplayName, IActivate, IDeactivate, INotifyPropertyChangedEx
    {
    }

    /// <summary>
    /// Keeps the views a view model is shown in (one per context) and calls OnViewLoaded once a view has loaded.
    /// </summary>
    public class ViewAware : PropertyChangedBase, IViewAware
    {
        private static readonly object DefaultContext = new object();

        private readonly Dictionary<object, object> _views = new Dictionary<object, object>();

        public void AttachView(object view, object context = null)
        {
            _views[context ?? DefaultContext] = view;

            var element = view as FrameworkElement;
            if (element != null)
            {
                if (element.IsLoaded)
                {
                    OnViewLoaded(view);
                }
                else
                {
                    RoutedEventHandler handler = null;
                    handler = (sender, e) =>
                    {
                        element.Loaded -= handler;
                        OnViewLoaded(view);
                    };
                    element.Loaded += handler;
                }
            }

            OnViewAttached(view, context);
        }

        public virtual object GetView(object context = null)
        {
            object view;
            _views.TryGetValue(context ?? DefaultContext, out view);
            return view;
        }

        protected virtual void OnViewAttached(object view, object context)
        {
        }

        protected virtual void OnViewLoaded(object view)
        {
        }
    }

    public class Screen : ViewAware, IScreen, IChild
    {
        private string _displayName;
        private bool _isActive;
        private bool _isInitialized;
        private object _parent;

        public Screen()
        {
            _displayName = GetType().FullName;
        }

        public virtual string DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;
                NotifyOfPropertyChange(nameof(DisplayName));
            }
        }

        public bool IsActive
        {
            get { return _isActive; }
            private set
            {
                _isActive = value;
                NotifyOfPropertyChange(nameof(IsActive));
            }
        }

        public virtual object Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                NotifyOfPropertyChange(nameof(Parent));
            }
        }

        /// <summary>
        /// Unlike Caliburn.Micro, no OnInitialize runs on the first activation, and Activated
        /// carries EventArgs.Empty rather than ActivationEventArgs with WasInitialized.
        /// </summary>
        void IActivate.Activate()
        {
            if (IsActive)
            {
                return;
            }

            _isInitialized = true;
            IsActive = true;
            OnActivate();

            var activated = Activated;
            if (activated != null)
            {
                activated(this, EventArgs.Empty);
            }
        }

        /// <summary>Raised after each activation.</summary>
        public event EventHandler Activated;

        /// <summary>
        /// The library also raises AttemptingDeactivation and Deactivated here and drops its cached
        /// views when closing, but this stub does neither.
        /// </summary>
        void IDeactivate.Deactivate(bool close)
        {
            if (!IsActive && !(_isInitialized && close))
            {
                return;
            }

            IsActive = false;
            OnDeactivate(close);
        }

        protected virtual void OnActivate()
        {
        }

        protected virtual void OnDeactivate(bool close)
        {
        }
    }

    public static class ScreenExtensions
    {
        public static void TryActivate(object potentialActivatable)
        {
            var activator = potentialActivatable as IActivate;
            if (activator != null)
            {
                activator.Activate();
            }
        }

        public static void TryDeactivate(object potentialDeactivatable, bool close)
        {
            var deactivator = potentialDeactivatable as IDeactivate;
            if (deactivator != null)
            {
                deactivator.Deactivate(close);
            }
        }

        /// <summary>The child is activated when the parent is activated (and right away if the parent is active).</summary>
        public static void ActivateWith(this IActivate child, IActivate parent)
        {
            // Caliburn.Micro accepts any IActivate as the parent, because its IActivate has the
            // Activated event; here a parent that is not a Screen throws.
            var screen = parent as Screen;
            if (screen == null)
            {
                throw new ArgumentException("ActivateWith needs a Screen as parent.", nameof(parent));
            }

            screen.Activated += (sender, e) => child.Activate();
            if (parent.IsActive)
            {
                child.Activate();
            }
        }
    }
}
