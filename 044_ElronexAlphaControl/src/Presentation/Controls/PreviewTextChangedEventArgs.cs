/*
 * Carries a change type and a text as read-only properties, set once by either constructor. The
 * second constructor also passes an explicit source to RoutedEventArgs.
 */
using System.Windows;

namespace Elronex.AlphaControl.Presentation.Controls
{
	public class PreviewTextChangedEventArgs : RoutedEventArgs
	{
		public PreviewTextChangedEventArgs(RoutedEvent routedEvent, TextChangedType type, string text)
			: base(routedEvent)
		{
			Type = type;
			Text = text;
		}

		public PreviewTextChangedEventArgs(RoutedEvent routedEvent, object source, TextChangedType type, string text)
			: base(routedEvent, source)
		{
			Type = type;
			Text = text;
		}

		public string Text { get; private set; }
		public TextChangedType Type { get; private set; }
	}
}
