// Stand-in for Caliburn.Micro 1.x (WPF; not served): ViewModelBinder and ConventionManager, which bind a view
// to its view model by the x:Name of the view's elements (element "Foo" binds to property "Foo", a button
// "Save" calls method "Save" and is enabled by property "CanSave").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;

namespace Caliburn.Micro
{
    /// <summary>How one element type binds by convention: the property bound.</summary>
    public class ElementConvention
    {
        public Func<DependencyObject, DependencyProperty> GetBindableProperty { get; set; }

        /// <summary>Binds the element to the view model property at path; false when the element keeps its own binding.</summary>
        public Func<Type, string, PropertyInfo, FrameworkElement, ElementConvention, bool> ApplyBinding { get; set; }
    }

    public static class ConventionManager
    {
        private static readonly Dictionary<Type, ElementConvention> ElementConventions = new Dictionary<Type, ElementConvention>();

        /// <summary>The item template of an ItemsControl whose items are view models: each item shown through its view.</summary>
        public static DataTemplate DefaultItemTemplate = (DataTemplate)XamlReader.Parse(
            "<DataTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' " +
            "xmlns:cal='clr-namespace:Caliburn.Micro;assembly=Caliburn.Micro'>" +
            "<ContentControl cal:View.Model='{Binding}' VerticalContentAlignment='Stretch' HorizontalContentAlignment='Stretch' IsTabStop='False' />" +
            "</DataTemplate>");

        static ConventionManager()
        {
            AddElementConvention<FrameworkElement>(FrameworkElement.DataContextProperty, "DataContext", "Loaded");
            AddElementConvention<TextBlock>(TextBlock.TextProperty, "Text", "DataContextChanged");
            AddElementConvention<TextBox>(TextBox.TextProperty, "Text", "TextChanged");
            AddElementConvention<ToggleButton>(ToggleButton.IsCheckedProperty, "IsChecked", "Click");
            AddElementConvention<ButtonBase>(ContentControl.ContentProperty, "DataContext", "Click");
            AddElementConvention<Image>(Image.SourceProperty, "Source", "Loaded");
            AddElementConvention<RangeBase>(RangeBase.ValueProperty, "Value", "ValueChanged");
            AddElementConvention<DatePicker>(DatePicker.SelectedDateProperty, "SelectedDate", "SelectedDateChanged");
            AddElementConvention<Expander>(Expander.IsExpandedProperty, "IsExpanded", "Expanded");
            AddElementConvention<ItemsControl>(ItemsControl.ItemsSourceProperty, "DataContext", "Loaded").ApplyBinding = BindItemsControl;
            AddElementConvention<Selector>(ItemsControl.ItemsSourceProperty, "SelectedItem", "SelectionChanged").ApplyBinding = BindSelector;
            AddElementConvention<ContentControl>(View.ModelProperty, "DataContext", "Loaded").ApplyBinding = BindContentControl;
            AddElementConvention<UserControl>(FrameworkElement.DataContextProperty, "DataContext", "Loaded");
        }

        /// <summary>
        /// parameterProperty and eventName are ignored in this stub. In Caliburn.Micro they give
        /// the element's default action parameter and the event that triggers its default action
        /// message.
        /// </summary>
        public static ElementConvention AddElementConvention<T>(DependencyProperty bindableProperty, string parameterProperty, string eventName)
        {
            var convention = new ElementConvention
            {
                GetBindableProperty = element => bindableProperty,
                ApplyBinding = (viewModelType, path, property, element, c) =>
                    SetBindingWithoutBindingOverwrite(viewModelType, path, property, element, c, c.GetBindableProperty(element))
            };
            ElementConventions[typeof(T)] = convention;
            return convention;
        }

        /// <summary>The convention of the element type, else of its nearest base type that has one.</summary>
        public static ElementConvention GetElementConvention(Type elementType)
        {
            for (var type = elementType; type != null; type = type.BaseType)
            {
                ElementConvention convention;
                if (ElementConventions.TryGetValue(type, out convention))
                {
                    return convention;
                }
            }

            return null;
        }

        public static bool HasBinding(FrameworkElement element, DependencyProperty property)
        {
            return BindingOperations.GetBindingBase(element, property) != null;
        }

        /// <summary>Binds the property at path unless the element already has a binding on it (then false).</summary>
        public static bool SetBindingWithoutBindingOverwrite(Type viewModelType, string path, PropertyInfo property,
            FrameworkElement element, ElementConvention convention, DependencyProperty bindableProperty)
        {
            if (bindableProperty == null || HasBinding(element, bindableProperty))
            {
                return false;
            }

            // Unlike the library, no value converter (such as bool to Visibility) and no
            // IDataErrorInfo validation are applied to this binding.
            var binding = new Binding(path);
            var setter = property != null ? property.GetSetMethod() : null;
            binding.Mode = setter != null && !bindableProperty.ReadOnly ? BindingMode.TwoWay : BindingMode.OneWay;
            if (element is TextBox && bindableProperty == TextBox.TextProperty)
            {
                binding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            }

            BindingOperations.SetBinding(element, bindableProperty, binding);
            return true;
        }

        /// <summary>The public instance property of that name in any case, also from the interfaces of an interface type.</summary>
        public static PropertyInfo GetPropertyCaseInsensitive(Type type, string propertyName)
        {
            var types = new List<Type> { type };
            if (type.IsInterface)
            {
                types.AddRange(type.GetInterfaces());
            }

            foreach (var candidate in types)
            {
                var property = candidate.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .Where(p => string.Equals(p.Name, propertyName, StringComparison.OrdinalIgnoreCase))
                    .OrderBy(p => p.DeclaringType == candidate ? 0 : 1)
                    .FirstOrDefault();
                if (property != null)
                {
                    return property;
                }
            }

            return null;
        }

        private static bool IsViewModelType(Type type)
        {
            return type != null && !type.IsValueType && type != typeof(string)
                && !typeof(UIElement).IsAssignableFrom(type) && !typeof(IEnumerable).IsAssignableFrom(type)
                && !typeof(System.Windows.Media.ImageSource).IsAssignableFrom(type);
        }

        private static Type ItemTypeOf(Type collectionType)
        {
            var enumerable = collectionType.IsGenericType && collectionType.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? collectionType
                : collectionType.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable != null ? enumerable.GetGenericArguments()[0] : null;
        }

        /// <summary>ItemsSource to the collection; items that are view models are shown through their views.</summary>
        private static bool BindItemsControl(Type viewModelType, string path, PropertyInfo property, FrameworkElement element, ElementConvention convention)
        {
            if (!SetBindingWithoutBindingOverwrite(viewModelType, path, property, element, convention, ItemsControl.ItemsSourceProperty))
            {
                return false;
            }

            var itemsControl = (ItemsControl)element;
            if (itemsControl.ItemTemplate == null && itemsControl.ItemTemplateSelector == null
                && string.IsNullOrEmpty(itemsControl.DisplayMemberPath) && property != null
                && IsViewModelType(ItemTypeOf(property.PropertyType)))
            {
                itemsControl.ItemTemplate = DefaultItemTemplate;
            }

            return true;
        }

        /// <summary>As an ItemsControl; SelectedItem to "Selected&lt;Singular&gt;", "Active&lt;Singular&gt;" or "Current&lt;Singular&gt;".</summary>
        private static bool BindSelector(Type viewModelType, string path, PropertyInfo property, FrameworkElement element, ElementConvention convention)
        {
            if (property != null && (property.PropertyType == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(property.PropertyType)))
            {
                // A single value, not a list: it is the text of a combo box, else the selected item.
                var valueProperty = element is ComboBox && property.PropertyType == typeof(string) ? ComboBox.TextProperty : Selector.SelectedItemProperty;
                return SetBindingWithoutBindingOverwrite(viewModelType, path, property, element, convention, valueProperty);
            }

            if (!BindItemsControl(viewModelType, path, property, element, convention))
            {
                return false;
            }

            if (path.Contains("."))
            {
                return true;
            }

            var singular = path.EndsWith("ies") ? path.Substring(0, path.Length - 3) + "y"
                : path.EndsWith("s") ? path.Substring(0, path.Length - 1) : path;

            foreach (var candidate in new[] { "Selected" + singular, "Active" + singular, "Current" + singular })
            {
                var selected = GetPropertyCaseInsensitive(viewModelType, candidate);
                if (selected != null)
                {
                    SetBindingWithoutBindingOverwrite(viewModelType, selected.Name, selected, element, convention, Selector.SelectedItemProperty);
                    break;
                }
            }

            return true;
        }

        /// <summary>A view model property is shown through its view (View.Model); other values become the Content.</summary>
        private static bool BindContentControl(Type viewModelType, string path, PropertyInfo property, FrameworkElement element, ElementConvention convention)
        {
            var contentControl = (ContentControl)element;
            if (property != null && IsViewModelType(property.PropertyType) && contentControl.ContentTemplate == null
                && contentControl.ContentTemplateSelector == null)
            {
                return SetBindingWithoutBindingOverwrite(viewModelType, path, property, element, convention, View.ModelProperty);
            }

            return SetBindingWithoutBindingOverwrite(viewModelType, path, property, element, convention, ContentControl.ContentProperty);
        }
    }

    public static class ViewModelBinder
    {
        private static readonly DependencyProperty BoundModelProperty =
            DependencyProperty.RegisterAttached("BoundModel", typeof(object), typeof(ViewModelBinder), new PropertyMetadata(null));

        /// <summary>
        /// Binds each named element to the view model property of its name ("A_B" stands for the path "A.B");
        /// returns the elements left unbound.
        /// </summary>
        public static Func<IEnumerable<FrameworkElement>, Type, IEnumerable<FrameworkElement>> BindProperties = (namedElements, viewModelType) =>
        {
            var unmatched = new List<FrameworkElement>();
            foreach (var element in namedElements)
            {
                var parts = element.Name.Trim('_').Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                var type = viewModelType;
                PropertyInfo property = null;
                var path = new List<string>();
                foreach (var part in parts)
                {
                    property = type != null ? ConventionManager.GetPropertyCaseInsensitive(type, part) : null;
                    if (property == null)
                    {
                        break;
                    }

                    path.Add(property.Name);
                    type = property.PropertyType;
                }

                var convention = ConventionManager.GetElementConvention(element.GetType());
                if (property == null || convention == null)
                {
                    unmatched.Add(element);
                    continue;
                }

                // The result is ignored here, whereas in Caliburn.Micro an element whose binding
                // was not applied because it already had one is counted as unmatched.
                convention.ApplyBinding(viewModelType, string.Join(".", path), property, element, convention);
            }

            return unmatched;
        };

        /// <summary>
        /// A named button (or menu item) whose view model has a public parameterless method of its name calls that
        /// method when clicked; results it returns run as a coroutine; a "Can&lt;Name&gt;" property enables it.
        /// Returns the elements left unbound.
        /// </summary>
        public static Func<IEnumerable<FrameworkElement>, Type, IEnumerable<FrameworkElement>> BindActions = (namedElements, viewModelType) =>
        {
            var unmatched = new List<FrameworkElement>();
            foreach (var element in namedElements)
            {
                // Only parameterless methods on buttons and menu items match in this stub.
                // Caliburn.Micro attaches a message to any named element, using its convention's
                // default event, and fills method parameters from elements or special values of
                // the same name.
                var method = viewModelType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => m.Name == element.Name && m.GetParameters().Length == 0 && !m.IsSpecialName);
                var button = element as ButtonBase;
                var menuItem = element as MenuItem;
                if (method == null || (button == null && menuItem == null))
                {
                    unmatched.Add(element);
                    continue;
                }

                RoutedEventHandler onClick = (sender, e) => Invoke(element, method, e);
                if (button != null)
                {
                    button.Click += onClick;
                }
                else
                {
                    menuItem.Click += onClick;
                }

                var guard = ConventionManager.GetPropertyCaseInsensitive(viewModelType, "Can" + element.Name);
                if (guard != null && guard.PropertyType == typeof(bool) && !ConventionManager.HasBinding(element, UIElement.IsEnabledProperty))
                {
                    BindingOperations.SetBinding(element, UIElement.IsEnabledProperty, new Binding(guard.Name) { Mode = BindingMode.OneWay });
                }
            }

            return unmatched;
        };

        private static void Invoke(FrameworkElement element, MethodInfo method, RoutedEventArgs e)
        {
            var target = element.DataContext;
            if (target != null && method.DeclaringType.IsInstanceOfType(target))
            {
                ActionInvoker.Run(element, target, method, null, e);
            }
        }

        internal static DependencyObject FindView(DependencyObject element)
        {
            for (var current = element; current != null; current = LogicalTreeHelper.GetParent(current) ?? System.Windows.Media.VisualTreeHelper.GetParent(current))
            {
                if (current.GetValue(BoundModelProperty) != null)
                {
                    return current;
                }
            }

            return element;
        }

        /// <summary>
        /// Binds the view to the model: the model becomes its DataContext, the model is told its view, and the
        /// named elements of the view (not those of views shown inside it) bind by convention.
        /// </summary>
        public static Action<object, DependencyObject, object> Bind = (viewModel, view, context) =>
        {
            var element = view as FrameworkElement;
            if (element == null)
            {
                return;
            }

            var viewAware = viewModel as IViewAware;
            if (viewAware != null)
            {
                viewAware.AttachView(view, context);
            }

            // There is no View.ApplyConventions switch here as there is in Caliburn.Micro, so
            // conventions always run for a view bound to this model for the first time.
            if (ReferenceEquals(element.GetValue(BoundModelProperty), viewModel))
            {
                return;
            }

            element.SetValue(BoundModelProperty, viewModel);
            element.DataContext = viewModel;

            var namedElements = GetNamedElements(element).ToList();
            var viewModelType = viewModel.GetType();
            // Both passes see all named elements in this stub. The library runs BindActions first
            // and passes only the elements it left unmatched to BindProperties, so a button named
            // after a method is not also property-bound there.
            BindProperties(namedElements, viewModelType);
            BindActions(namedElements, viewModelType);

            var window = view as Window;
            if (window != null && viewModel is IHaveDisplayName && !ConventionManager.HasBinding(window, Window.TitleProperty))
            {
                BindingOperations.SetBinding(window, Window.TitleProperty, new Binding("DisplayName") { Mode = BindingMode.OneWay });
            }
        };

        /// <summary>The named elements in the logical tree of the view, not entering other views (user controls, windows).</summary>
        private static IEnumerable<FrameworkElement> GetNamedElements(FrameworkElement root)
        {
            var pending = new Queue<object>();
            pending.Enqueue(root);
            while (pending.Count > 0)
            {
                var current = pending.Dequeue() as FrameworkElement;
                if (current == null)
                {
                    continue;
                }

                if (!ReferenceEquals(current, root))
                {
                    if (!string.IsNullOrEmpty(current.Name))
                    {
                        yield return current;
                    }

                    if (current is UserControl || current is Window)
                    {
                        continue;
                    }
                }

                foreach (var child in LogicalTreeHelper.GetChildren(current))
                {
                    pending.Enqueue(child);
                }
            }
        }
    }
}
