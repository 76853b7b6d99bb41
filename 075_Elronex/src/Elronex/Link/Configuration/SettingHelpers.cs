/*
 * Three static wrappers read and write user settings: a custom font, a frame appearance and a
 * start-tab font size. Each setter saves the settings as soon as it assigns a value, so the change
 * is stored without a separate save call.
 */
using System.Drawing;
using Nevron.UI.WinForm.Controls;

namespace Elronex.Link.Configuration
{
    internal static class FontSetting
    {
        public static void SetFontSetting(Font parameter)
        {
            // Stores only the family name and the size in points, so the font's style is not kept.
            Properties.Settings.Default.CustomFont = parameter.FontFamily.Name;
            Properties.Settings.Default.CustomFontPoints = parameter.SizeInPoints;
			Properties.Settings.Default.Save();
        }
        public static Font GetFontSetting()
        {
            // Rebuilds the font from the stored family and point size, with its style always
            // Regular.
            return new Font( Properties.Settings.Default.CustomFont, Properties.Settings.Default.CustomFontPoints, FontStyle.Regular );
        }
    }
    internal static class FrameAppearanceSetting
    {
        public static void SetFrameAppearanceSetting(PredefinedFrame parameter)
        {
            Properties.Settings.Default.FrameAppearance = parameter;
            Properties.Settings.Default.Save();
        }
        public static PredefinedFrame GetFrameAppearanceSetting()
        {
            return Properties.Settings.Default.FrameAppearance;
        }
    }
	public static class StartTabFontSizeSetting
	{
		public static void SetStartTabFontSizeSetting( int parameter )
		{
			// The size is stored as whole points.
			Properties.Settings.Default.StartTabFontSizePoints = parameter;
            Properties.Settings.Default.Save();
		}
		public static int GetStartTabFontSizeSetting()
		{
			return Properties.Settings.Default.StartTabFontSizePoints;
		}
	}
}
