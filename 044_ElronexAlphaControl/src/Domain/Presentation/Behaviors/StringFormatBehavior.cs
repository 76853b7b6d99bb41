/*
 * Provides WPF attached properties that set a TextBlock's Text to a format string applied to a
 * value. Changing either StringFormat or Value reruns OnDataChanged, which reads both and writes
 * the result of String.Format.
 */
namespace Elronex.AlphaControl.Domain.Presentation.Behaviors
{
	using System;
	using System.Windows;
	using System.Windows.Controls;

	public class StringFormatBehavior : DependencyObject
	{
		/// <summary>
		/// Used as the registered default and as the fallback for blank format strings.
		/// </summary>
		private static string DefaultStringFormat = "{0}";

		private static DependencyProperty StringFormatProperty =
			DependencyProperty.RegisterAttached("StringFormat", typeof(string), typeof(StringFormatBehavior),
				new UIPropertyMetadata(DefaultStringFormat, OnDataChanged));

		private static DependencyProperty ValueProperty =
			DependencyProperty.RegisterAttached("Value", typeof(Object), typeof(StringFormatBehavior),
				new UIPropertyMetadata(string.Empty, OnDataChanged));

		public static string GetStringFormat(DependencyObject obj)
		{
			return (string)obj.GetValue(StringFormatProperty);
		}

		public static void SetStringFormat(DependencyObject obj, string value)
		{
			obj.SetValue(StringFormatProperty, value);
		}

		public static object GetValue(DependencyObject obj)
		{
			return obj.GetValue(ValueProperty);
		}

		public static void SetValue(DependencyObject obj, object value)
		{
			obj.SetValue(ValueProperty, value);
		}

		private static void OnDataChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
		{
			// Non-TextBlock targets store the values but show nothing.
			var txblock = sender as TextBlock;
			if (txblock == null)
			{
				return;
			}

			var value = txblock.GetValue(ValueProperty);
			var formatstring = (string)txblock.GetValue(StringFormatProperty);
			// A null, empty or whitespace-only format falls back to "{0}", which shows the value
			// as is.
			if (String.IsNullOrWhiteSpace(formatstring))
			{
				formatstring = DefaultStringFormat;
			}

			// For example, format "{0:F2} V" with value 3.14159 gives "3.14 V"; a malformed format
			// string makes String.Format throw FormatException.
			txblock.Text = String.Format(formatstring, value);
		}
	}
}
