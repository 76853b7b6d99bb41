// Stand-in for Caliburn.Micro 1.x (WPF; not served): the window manager, showing a view model in a window made
// from its view.
using System;
using System.Linq;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel, object context = null);

        void ShowWindow(object rootModel, object context = null);
    }

    public class WindowManager : IWindowManager
    {
        public virtual bool? ShowDialog(object rootModel, object context = null)
        {
            return CreateWindow(rootModel, true, context).ShowDialog();
        }

        public virtual void ShowWindow(object rootModel, object context = null)
        {
            CreateWindow(rootModel, false, context).Show();
        }

        /// <summary>
        /// The model's view as a window (a view that is no window is put into one), bound to the model. The model
        /// is activated with the window and deactivated (closed) with it.
        /// </summary>
        protected virtual Window CreateWindow(object rootModel, bool isDialog, object context)
        {
            var view = ViewLocator.LocateForModel(rootModel, null, context);
            var window = view as Window;
            if (window == null)
            {
                window = new Window
                {
                    Content = view,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    WindowStartupLocation = isDialog ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen
                };
            }

            ViewModelBinder.Bind(rootModel, view, context);
            if (!ReferenceEquals(window, view))
            {
                window.DataContext = rootModel;
                if (rootModel is IHaveDisplayName)
                {
                    System.Windows.Data.BindingOperations.SetBinding(window, Window.TitleProperty,
                        new System.Windows.Data.Binding("DisplayName") { Mode = System.Windows.Data.BindingMode.OneWay });
                }
            }

            if (isDialog)
            {
                var owner = System.Windows.Application.Current != null
                    ? System.Windows.Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive)
                    : null;
                if (owner != null && !ReferenceEquals(owner, window))
                {
                    window.Owner = owner;
                }
            }

            ScreenExtensions.TryActivate(rootModel);

            window.Closed += (sender, e) => ScreenExtensions.TryDeactivate(rootModel, true);
            return window;
        }
    }
}
