// Stand-in for DevExpress.Xpf.Printing (not served): the print preview (dialog and window). No previewer is rebuilt: the
// report builds its document and no window is shown.
using System.Windows;
using DevExpress.XtraReports;

namespace DevExpress.Xpf.Printing
{
    public static class PrintHelper
    {
        public static void ShowPrintPreviewDialog(Window owner, IReport report)
        {
            report.CreateDocument();
        }

        public static void ShowPrintPreview(Window owner, IReport report)
        {
            report.CreateDocument();
        }
    }
}
