/*
 * Provides visual-tree helpers for WPF elements: deferred keyboard focus, and lazy searches for
 * descendants or ancestors of a given type. Both searches take an optional condition, and null
 * accepts every match.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Elronex.AlphaControl.Foundation.Extensions
{
    public static class UiElementExtensions
    {
        public static void AsyncFocus(this UIElement element)
        {
            // Queued at Render priority so it runs after the current dispatcher work. Focusable is
            // set first because Focus fails on a non-focusable element.
            element.Dispatcher.BeginInvoke(new Action(() =>
            {
                element.Focusable = true;
                element.Focus();
                Keyboard.Focus(element);
            }), DispatcherPriority.Render);
        }

        public static IEnumerable<T> GetChildrenByType<T>(this Visual element, Func<T, bool> condition, bool recursive = true) where T : Visual
        {
            // The search is depth-first, and each child is yielded before its descendants. A child
            // that is not a Visual is skipped along with its subtree. With recursive false, only
            // direct children are returned.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = VisualTreeHelper.GetChild(element, i) as Visual;

                if (child == null)
                {
                    continue;
                }

                var val = child as T;

                if (val != null)
                {
                    if (condition == null || condition(val))
                    {
                        yield return val;
                    }
                }

                if (!recursive)
                {
                    continue;
                }

                foreach (var v in child.GetChildrenByType(condition))
                {
                    yield return v;
                }
            }
        }

        public static IEnumerable<T> GetAncestorByType<T>(this UIElement element, Func<T, bool> condition) where T : UIElement
        {

            // Starts at the parent, so the element itself is never returned. Matches come nearest
            // first, all the way up to the root.
            var parent = VisualTreeHelper.GetParent(element);

            while (parent != null)
            {
                var v = parent as T;

                if (v != null)
                {
                    if (condition == null || condition(v))
                    {
                        yield return v;
                    }
                }

                parent = VisualTreeHelper.GetParent(parent);
            }
        }
    }
}
