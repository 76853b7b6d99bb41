/*
 * Applies the calculated font size to FontSize, reading CalculatedFontSize only after the base
 * call has stored it.
 */
namespace Elronex.AlphaControl.Presentation.Controls
{
	public class TextBlockAutoShrinkAdv : TextBlockAutoShrink
	{
		protected override void SetCalculatedFontSize(double calculatedFontSize)
		{
			base.SetCalculatedFontSize(calculatedFontSize);
			FontSize = CalculatedFontSize;
		}
	}
}
