using System;
using System.Globalization;
using System.Windows.Data;
using Elronex.AlphaControl.Properties;
using Elronex.Device.TagWriter.Messages;

namespace Elronex.AlphaControl.Presentation.Converters
{
	public class AlphaTagCharactersLeftConverter : IValueConverter
	{
		/// <summary>
		/// Text to show if there is one 
		/// </summary>
		private string _textForOneCharacter;
		private string _textForMultipleCharacter;
		private string _textForTooManyCharacters;
		public string TextForOneCharacter
		{
			// A null value falls back to the resource text, but an empty string is kept as it is.
			get { return _textForOneCharacter ?? Resources.CharactersLeft; }
			set { _textForOneCharacter = value; }
		}
		public string TextForMultipleCharacters
		{
			get { return _textForMultipleCharacter ?? Resources.CharactersLeftMultiple; }
			set { _textForMultipleCharacter = value; }
		}

		public string TextForTooManyCharacters
		{
			get { return _textForTooManyCharacters ?? Resources.TooManyCharactersEntered; }
			set { _textForTooManyCharacters = value; }
		}
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var text = (string)value;
			// With no parameter the limit is 0, and the used count is shown as is. A parameter
			// that is not a number throws FormatException.
			var maxChars = parameter != null ? int.Parse(parameter.ToString()) : 0;
			// This counts bytes from MessageHelper.StringToByteArray, not characters, so one
			// character may use more than one of the allowed places.
			var charsLeft = string.IsNullOrEmpty(text) ? 0 : MessageHelper.StringToByteArray(text).Length;
			if (maxChars > 0)
			{
				// With a limit of 10 and 12 bytes used this gives -2, which shows the too-many
				// text or, when that text is empty, 0.
				charsLeft = maxChars - charsLeft;
				//if the number of chars left is negative - we have used to many characters
				// and we should display that
				if (charsLeft < 0 && !string.IsNullOrEmpty(TextForTooManyCharacters))
					return TextForTooManyCharacters;

				//no negative numbers allow by moving them to zero
				charsLeft = Math.Max(0, charsLeft);
			}

			// Only a count of exactly 1 uses the singular text. Zero and larger counts are filled
			// into the {0} of the plural text.
			return charsLeft != 1
							? string.Format(TextForMultipleCharacters, charsLeft)
							   : TextForOneCharacter;
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}

	}
}
