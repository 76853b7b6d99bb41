// Stand-in for Caliburn.Micro 1.x (WPF; not served): ViewLocator (finds the view of a view model by name) and
// the attached property View.Model (shows a view model in a ContentControl through its view).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Caliburn.Micro
{
    public static class ViewLocator
    {
        /// <summary>
        /// Maps the full name of a view model type to the full names its view may have: "X.ViewModels.FooViewModel"
        /// becomes "X.Views.FooView" (a context c gives "X.Views.Foo.c").
        /// </summary>
        public static Func<string, object, IEnumerable<string>> TransformName = (typeName, context) =>
        {
            var name = typeName.Replace(".ViewModels.", ".Views.");
            if (name.EndsWith("ViewModel", StringComparison.Ordinal))
            {
                name = name.Substring(0, name.Length - "Model".Length);
            }
            else if (name.EndsWith("Model", StringComparison.Ordinal))
            {
                name = name.Substring(0, name.Length - "Model".Length) + "View";
            }
            else
            {
                name = name + "View";
            }

            if (context != null)
            {
                name = name.Substring(0, name.Length - "View".Length) + "." + context;
            }

            return new[] { name };
        };

        /// <summary>The view type of a model type, searched in AssemblySource.Instance and the model's assembly.</summary>
        public static Func<Type, DependencyObject, object, Type> LocateTypeForModelType = (modelType, displayLocation, context) =>
        {
            var typeName = modelType.FullName;
            var genericMark = typeName.IndexOf('`');
            if (genericMark >= 0)
            {
                typeName = typeName.Substring(0, genericMark);
            }

            var assemblies = new List<Assembly>(AssemblySource.Instance);
            if (!assemblies.Contains(modelType.Assembly))
            {
                assemblies.Add(modelType.Assembly);
            }

            foreach (var name in TransformName(typeName, context))
            {
                foreach (var assembly in assemblies)
                {
                    var viewType = assembly.GetType(name, false);
                    if (viewType != null && typeof(UIElement).IsAssignableFrom(viewType) && !viewType.IsAbstract)
                    {
                        return viewType;
                    }
                }
            }

            return null;
        };

        /// <summary>A new instance of the model type's view, or a text saying that none was found.</summary>
        public static Func<Type, DependencyObject, object, UIElement> LocateForModelType = (modelType, displayLocation, context) =>
        {
            var viewType = LocateTypeForModelType(modelType, displayLocation, context);
            if (viewType == null)
            {
                return new TextBlock { Text = string.Format("Cannot find view for {0}.", modelType) };
            }

            var view = (UIElement)Activator.CreateInstance(viewType);
            InitializeComponent(view);
            return view;
        };

        /// <summary>
        /// Loads the XAML of a view that has no code-behind calling InitializeComponent (a view with one has
        /// loaded it already and the generated method returns at once).
        /// </summary>
        public static void InitializeComponent(object element)
        {
            var method = element.GetType().GetMethod("InitializeComponent", BindingFlags.Public | BindingFlags.Instance);
            if (method != null)
            {
                method.Invoke(element, null);
            }
        }

        /// <summary>
        /// The view of a model: a model that is its own view, the view it already has for the context when that view
        /// is not shown elsewhere, else a new one.
        /// </summary>
        public static Func<object, DependencyObject, object, UIElement> LocateForModel = (model, displayLocation, context) =>
        {
            var element = model as UIElement;
            if (element != null)
            {
                return element;
            }

            var viewAware = model as IViewAware;
            if (viewAware != null)
            {
                var existing = viewAware.GetView(context) as FrameworkElement;
                if (existing != null && !(existing is Window) && existing.Parent == null && VisualTreeHelper.GetParent(existing) == null)
                {
                    return existing;
                }
            }

            return LocateForModelType(model.GetType(), displayLocation, context);
        };
    }

    public static class View
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.RegisterAttached("Model", typeof(object), typeof(View), new PropertyMetadata(null, OnModelChanged));

        public static object GetModel(DependencyObject d)
        {
            return d.GetValue(ModelProperty);
        }

        public static void SetModel(DependencyObject d, object value)
        {
            d.SetValue(ModelProperty, value);
        }

        /// <summary>Puts the view of the new model, bound to it, into the ContentControl (or ContentPresenter).</summary>
        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (ReferenceEquals(e.OldValue, e.NewValue))
            {
                return;
            }

            UIElement view = null;
            if (e.NewValue != null)
            {
                view = ViewLocator.LocateForModel(e.NewValue, d, null);
                ViewModelBinder.Bind(e.NewValue, view, null);
            }

            var contentControl = d as ContentControl;
            if (contentControl != null)
            {
                contentControl.Content = view;
                return;
            }

            var presenter = d as ContentPresenter;
            if (presenter != null)
            {
                presenter.Content = view;
            }
        }
    }
}
