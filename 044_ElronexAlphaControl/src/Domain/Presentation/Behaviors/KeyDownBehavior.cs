/*
 * Adds a bubbling EnterKeyPress routed event that WPF elements raise when Enter is pressed, plus a
 * PreventFocusMoveNext attached bool. Attaching a handler through AddEnterKeyPressHandler also
 * hooks the element's KeyDown event, whose handler raises EnterKeyPress on that same element.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Elronex.AlphaControl.Domain.Presentation.Behaviors
{
	public class KeyDownBehavior : DependencyObject
	{
		public delegate void EnterKeyPressEventHandler(object sender, RoutedEventArgs e);

		public static readonly RoutedEvent EnterKeyPressEvent =
		   EventManager.RegisterRoutedEvent("EnterKeyPress", RoutingStrategy.Bubble, typeof(EnterKeyPressEventHandler),
			typeof(KeyDownBehavior));

		/// <summary>
		/// Each call adds both the routed handler and another KeyDown hook, so Add and Remove calls
		/// should be paired one to one; non-UIElement targets are ignored.
		/// </summary>
		public static void AddEnterKeyPressHandler(DependencyObject d, RoutedEventHandler handler)
		{
			UIElement uie = d as UIElement;
			if (uie != null)
			{
				uie.AddHandler(EnterKeyPressEvent, handler);
				uie.KeyDown += new KeyEventHandler(UieOnKeyDown);
			}
		}

		private static void UieOnKeyDown(object sender, KeyEventArgs keyEventArgs)
		{
			UIElement uie = sender as UIElement; //raising the event on the target control.
			// In WPF, Key.Return is the value for the Enter key.
			if (keyEventArgs.Key == Key.Return || keyEventArgs.Key == Key.Return)
			{
				RoutedEventArgs evtArg = new RoutedEventArgs(KeyDownBehavior.EnterKeyPressEvent);
				// Raised with bubble routing, so ancestors with EnterKeyPress handlers also
				// receive it.
				uie.RaiseEvent(evtArg);
			}
		}

		public static void RemoveEnterKeyPressHandler(DependencyObject d,
				   RoutedEventHandler handler)
		{
			UIElement uie = d as UIElement;
			if (uie != null)
			{
				uie.RemoveHandler(EnterKeyPressEvent, handler);
				// A new delegate to the same static method matches the one added, so -= removes
				// it.
				uie.KeyDown -= new KeyEventHandler(UieOnKeyDown);
			}
		}

		/// <summary>
		/// An attached bool that defaults to false.
		/// </summary>
		public static readonly DependencyProperty PreventFocusMoveNextProperty = DependencyProperty.RegisterAttached("PreventFocusMoveNext", typeof(bool), typeof(KeyDownBehavior), new UIPropertyMetadata(false));

		public static bool GetPreventFocusMoveNext(DependencyObject obj)
		{
			return (bool)obj.GetValue(PreventFocusMoveNextProperty);
		}

		public static void SetPreventFocusMoveNext(DependencyObject obj, bool value)
		{
			obj.SetValue(PreventFocusMoveNextProperty, value);
		}
	}
}
