using Elronex.A2.Licensing;
using System.Windows;
using System.Windows.Controls;
using Elronex.AlphaControl.Presentation.Views.EventLog;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaLink.AlphaLinkSettings
{
	/// <summary>
	/// FireHawkM7Writer.xaml 的互動邏輯
	/// </summary>
	public partial class FireHawkM7Writer : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="FireHawkM7Writer"/> class.
		/// </summary>
		public FireHawkM7Writer()
		{
			// This is the date, time and temperature alarm view, without the threshold sliders.
			this.InitializeComponent();
		}
	}
}
