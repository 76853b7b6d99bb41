using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Elronex.Theme.Extensions
{
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// True while the element is shown by a designer. Without an element (null) the designer's default for all
        /// elements is read.
        /// </summary>
        public static bool IsInDesignMode(this DependencyObject element)
        {
            if (element == null)
            {
                return (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue;
            }

            return DesignerProperties.GetIsInDesignMode(element);
        }

        /// <summary>
        /// Depth-first search of the visual tree below the element for the first child of type T that matches.
        /// </summary>
        public static T FindChild<T>(this DependencyObject parent, Func<T, bool> predicate) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }

            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var typed = child as T;
                if (typed != null && (predicate == null || predicate(typed)))
                {
                    return typed;
                }

                var found = child.FindChild(predicate);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }
    }
}
