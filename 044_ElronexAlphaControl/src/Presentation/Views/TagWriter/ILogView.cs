/*
 * Gives access to a DevExpress chart, its 2D XY diagram and a layout update call.
 */
namespace Elronex.AlphaControl.Presentation.Views.TagWriter
{
    using DevExpress.Xpf.Charts;

    public interface ILogView
    {
        ChartControl LogChart { get; }

        XYDiagram2D Diagram { get; }

        void UpdateLayout();
    }
}
