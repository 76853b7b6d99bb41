/*
 * Chart-based log view that passes its chart and a cap of 14 event series to LogView.CustomInit,
 * then exposes the chart and its diagram through ILogView.
 */
using DevExpress.Xpf.Charts;
using System.Windows.Controls;

namespace Elronex.AlphaControl.Presentation.Views.TagWriter
{
    public partial class G1LogView : UserControl, ILogView
    {
        public G1LogView()
        {
            this.InitializeComponent();
            // This must follow InitializeComponent, because chartControl1 is only assigned once
            // the markup has loaded.
            LogView.CustomInit(this.chartControl1, this.MaxEventSeriesCount);
        }

        private int MaxEventSeriesCount => 14;

        public ChartControl LogChart => this.chartControl1;

        public XYDiagram2D Diagram => this.diagram;

        void ILogView.UpdateLayout() => this.UpdateLayout();
    }
}
