/*
 * Hosts the AlphaLink log chart, passing it and a cap of 7 event series to the shared
 * LogView.CustomInit setup, and exposes chart and diagram through ILogView.
 */
using DevExpress.Xpf.Charts;
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.AlphaLink
{
	public partial class AlphaLinkLogView : UserControl, ILogView
	{
		#region Public Constructors

		public AlphaLinkLogView()
		{
			InitializeComponent();
			// Must run after InitializeComponent, which assigns chartControl1 from the XAML.
			LogView.CustomInit(chartControl1, MaxEventSeriesCount);
		}
		#endregion Public Constructors

		#region Public Properties

		private int MaxEventSeriesCount => 7;

		public ChartControl LogChart => chartControl1;

		public XYDiagram2D Diagram => diagram;

		#endregion Public Properties
	}
}
