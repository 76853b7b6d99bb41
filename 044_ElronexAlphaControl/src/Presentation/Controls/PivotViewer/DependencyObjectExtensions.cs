/*
 * Searches the WPF visual tree from an element, either upward to the nearest ancestor of a given
 * type or downward to the first descendant of a given type or with a given Name. All three methods
 * rely only on VisualTreeHelper. The downward searches are depth-first and recursive, and they
 * return as soon as they find a match. Every search returns null when nothing is found.
 */
using System.Windows;
using System.Windows.Media;

namespace Elronex.AlphaControl.Presentation.Controls.PivotViewer
{
    public static class DependencyObjectExtensions
    {
        public static T FindParentControl<T>(this DependencyObject control) where T : DependencyObject
        {
            DependencyObject element = VisualTreeHelper.GetParent(control);
            // The starting element is never tested, because the walk begins at its parent.
            // Reaching the root without a match leaves element null, so the cast returns null.
            while (element != null && !(element is T))
                element = VisualTreeHelper.GetParent(element);

            return (T)element;
        }

        public static T FindChildControl<T>(this DependencyObject control) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(control);
            T child = default(T);
            for (int i = 0; i < count; i++)
            {
                DependencyObject childControl = VisualTreeHelper.GetChild(control, i);
                // When a child is not a T, its whole subtree is searched before the next sibling
                // is looked at. The break below stops at the first hit, so later siblings are
                // skipped.
                if ((child = childControl as T) == null)
                {
                    child = childControl.FindChildControl<T>();
                }
                if (child != null) break;
            }
            return child;
        }

        public static T FindChildControlByName<T>(this DependencyObject control, string name) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(control);

            for (int i = 0; i < count; i++)
            {
                DependencyObject childControl = VisualTreeHelper.GetChild(control, i);
                // The Name is read through GetValue, so any DependencyObject can be tested. This
                // includes children that are not FrameworkElements.
                if ((childControl.GetValue(FrameworkElement.NameProperty) as string) == name)
                    return childControl as T;
                else
                {
                    T childOfChildsControl = childControl.FindChildControlByName<T>(name);
                    if (childOfChildsControl != null)
                        return childOfChildsControl;
                }
            }
            return default(T);
        }
    }
}
