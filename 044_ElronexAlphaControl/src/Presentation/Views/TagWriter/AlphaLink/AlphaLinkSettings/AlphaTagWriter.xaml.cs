using Elronex.A2.Licensing;
using System.Windows;
using System.Windows.Controls;
using Elronex.AlphaControl.Presentation.Views.EventLog;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaLink.AlphaLinkSettings
{
	/// <summary>
	/// AlphaTagWriter.xaml 的互動邏輯
	/// </summary>
	public partial class AlphaTagWriter : UserControl
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AlphaTagWriter"/> class.
		/// </summary>
		public AlphaTagWriter()
		{
			// Date, time, three threshold sliders and a temperature alarm.
			this.InitializeComponent();
		}


	}
}
