/*
 * Provides a WPF attached property that renders a chemical formula string in a TextBlock, with
 * digit runs shown as subscripts. Setting Formular runs a callback that clears the TextBlock's
 * inlines and rebuilds them. The string is split into alternating text and digit runs; text runs
 * become plain spans and digit runs become smaller subscript spans.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Elronex.AlphaControl.Domain.Presentation.Behaviors
{
	using System;

	public class ChemicalFormularBehavior
	{
		public static readonly DependencyProperty FormularProperty =
			   DependencyProperty.RegisterAttached("Formular", typeof(object), typeof(ChemicalFormularBehavior), new FrameworkPropertyMetadata(FormularChangedCallback));

		public static object GetFormular(DependencyObject obj)
		{
			return obj.GetValue(FormularProperty);
		}

		public static void SetFormular(DependencyObject obj, object value)
		{
			// Skips the write when the new value equals the current one.
			if (!Equals(GetFormular(obj), value))
			{
				obj.SetValue(FormularProperty, value);
			}
		}

		private static void FormularChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Only TextBlock targets are rendered; on other elements the value is stored but
			// nothing is drawn.
			var textBlock = d as TextBlock;
			if (textBlock != null)
			{
				// Cleared first, so a null or empty formula leaves the TextBlock empty.
				textBlock.Inlines.Clear();

				// The value must be a string or null; any other type makes this cast throw.
				var formular = (string)GetFormular(textBlock);
				if (!string.IsNullOrEmpty(formular))
				{
					textBlock.Inlines.AddRange(FormatFormular(formular));
				}
			}
		}

		private static IEnumerable<Span> FormatFormular(string formular)
		{
			return SplitFormularString(formular).Select(part => (part is string) ? CreateSpan((string)part) : CreateSpan((int)part));
		}

		private static Span CreateSpan(string text)
		{
			return new Span()
			{
				Inlines = { text }
			};
		}

		private static Span CreateSpan(int numeric)
		{
			var result = new Span()
			{
				BaselineAlignment = BaselineAlignment.Subscript
			};
			// Shrinks the font by 4 from the value the new span reports.
			result.FontSize -= 4;
			// The number is printed back from an int, so leading zeros drop: "02" shows as "2".
			result.Inlines.Add(numeric.ToString());
			return result;
		}

		private static IEnumerable<object> SplitFormularString(string formular)
		{
			// Example "H2O": 'H' starts a text run, '2' changes type so "H" is yielded, 'O'
			// changes type so the int 2 is yielded, and "O" is yielded at the end.
			CharType lastCharType = CharType.Text;
			string part = null;

			foreach (var character in formular)
			{
				var typeOfChar = TypeOfChar(character);
				if (part != null && typeOfChar != lastCharType)
				{
					// A run ends when the character type changes; digit runs go through int.Parse,
					// which throws for runs beyond the int range.
					yield return lastCharType == CharType.Text ? (object)part : int.Parse(part);
					part = string.Empty;
				}

				part = part == null ? character.ToString() : part + character.ToString();
				lastCharType = typeOfChar;
			}
			if (!string.IsNullOrEmpty(part))
			{
				// The last run stays text if it is text or is the whole string, so "12" shows as
				// plain text rather than a subscript.
				yield return lastCharType == CharType.Text || part == formular ? (object)part : int.Parse(part);
			}
		}

		private enum CharType
		{
			Text,
			Numeric
		}

		private static CharType TypeOfChar(char character)
		{
			// Only the ASCII digits '0' to '9' count as numeric.
			List<char> _signs = new List<char>
            {
                '0', '1', '2', '3', '4', '5', '6', '7', '8', '9'
            };
			return _signs.Contains(character) ? CharType.Numeric : CharType.Text;
		}
	}
}
