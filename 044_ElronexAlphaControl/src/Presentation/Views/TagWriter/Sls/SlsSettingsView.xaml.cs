/*
 * Keeps the motion full-alarm slider from going below the pre-alarm slider, raising its minimum
 * and shifting it right whenever the pre-alarm value changes or loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.Sls
{
	public partial class SlsSettingsView : UserControl
	{
		#region Ctor

		public SlsSettingsView()
		{
			this.InitializeComponent();
		}

		#endregion

		#region Misc

		private void sliderMotionDetectionPreAlarm_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			RepositionMotionFullAlarmSlider();
		}

		/// <summary>
		/// Repeats the layout once the slider is loaded, because ActualWidth is 0 before then.
		/// </summary>
		private void sliderMotionDetectionPreAlarm_Loaded(object sender, RoutedEventArgs e)
		{
			RepositionMotionFullAlarmSlider();
		}

		private void RepositionMotionFullAlarmSlider()
		{
			// Offset scales the value by the track width; with range 0 to 100, value 30 and width
			// 200 it gives 60 pixels.
			var Ypos = sliderMotionDetectionPreAlarm.Value / ((sliderMotionDetectionPreAlarm.Maximum - sliderMotionDetectionPreAlarm.Minimum)) * sliderMotionDetectionPreAlarm.ActualWidth;
			sliderMotionDetectionFullAlarm.Minimum = sliderMotionDetectionPreAlarm.Value;
			sliderMotionDetectionFullAlarm.Margin = new Thickness(Ypos + 5, 0, 0, 0);
		}

		// Snippet "TOUCH-DEVICE-SUPPORT"
		private void slider_TouchDown(object sender, TouchEventArgs e)
		{
			// Marking touch-down as handled stops it routing further.
			e.Handled = true;
		}

		#endregion
	}
}
