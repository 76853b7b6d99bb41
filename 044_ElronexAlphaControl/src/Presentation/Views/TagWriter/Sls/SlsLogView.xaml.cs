/*
 * Hosts the SLS log chart, passing it and a cap of 8 event series to the shared LogView.CustomInit
 * setup, and exposes chart and diagram through ILogView.
 */
using DevExpress.Xpf.Charts;
using Elronex.A2.Licensing;
using System.Windows;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter.Sls
{
	public partial class SlsLogView : UserControl, ILogView
	{
		#region Public Constructors

		public SlsLogView()
		{
			InitializeComponent();
			// Must follow InitializeComponent, since chartControl1 is only assigned there.
			LogView.CustomInit(chartControl1, MaxEventSeriesCount);
		}

		#endregion Public Constructors

		#region Public Properties

		private int MaxEventSeriesCount => 8;
		public ChartControl LogChart => chartControl1;

		public XYDiagram2D Diagram => diagram;

		#endregion Public Properties

	}
}
