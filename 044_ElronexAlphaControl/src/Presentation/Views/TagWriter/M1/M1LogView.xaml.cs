/*
 * User control that exposes its DevExpress chart and diagram through ILogView and, after loading
 * its XAML, passes the chart and a 17-series limit to LogView.CustomInit.
 */
namespace Elronex.AlphaControl.Presentation.Views.TagWriter.M1
{
    using System.Windows.Controls;

    public partial class M1LogView : UserControl, ILogView
    {
        public M1LogView()
        {
            InitializeComponent();

            // This must follow InitializeComponent so that chartControl1 already exists.
            LogView.CustomInit(chartControl1, MaxEventSeriesCount);
        }

        private int MaxEventSeriesCount => 17;

        public DevExpress.Xpf.Charts.ChartControl LogChart => chartControl1;

        public DevExpress.Xpf.Charts.XYDiagram2D Diagram => diagram;

        /// <summary>
        /// Because this is an explicit implementation, the call resolves to the inherited
        /// UIElement.UpdateLayout instead of recursing.
        /// </summary>
        void ILogView.UpdateLayout() => this.UpdateLayout();
    }
}
