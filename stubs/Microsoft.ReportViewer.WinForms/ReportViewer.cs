// Stand-in for Microsoft.ReportViewer.WinForms (not served): the report definitions (.rdlc) are
// not in the code, so the viewer shows the report's parameters and each data source it was
// handed as a table (one grid per data source, columns = the items' public properties).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode
    {
        Local
    }

    public interface IReportViewerMessages
    {
        string BackButtonToolTip { get; }
        string BackMenuItemText { get; }
        string ChangeCredentialsText { get; }
        string CurrentPageTextBoxToolTip { get; }
        string DocumentMapButtonToolTip { get; }
        string DocumentMapMenuItemText { get; }
        string ExportButtonToolTip { get; }
        string ExportMenuItemText { get; }
        string FalseValueText { get; }
        string FindButtonText { get; }
        string FindButtonToolTip { get; }
        string FindNextButtonText { get; }
        string FindNextButtonToolTip { get; }
        string FirstPageButtonToolTip { get; }
        string LastPageButtonToolTip { get; }
        string NextPageButtonToolTip { get; }
        string NoMoreMatches { get; }
        string NullCheckBoxText { get; }
        string NullCheckBoxToolTip { get; }
        string NullValueText { get; }
        string PageOf { get; }
        string PageSetupButtonToolTip { get; }
        string PageSetupMenuItemText { get; }
        string ParameterAreaButtonToolTip { get; }
        string PasswordPrompt { get; }
        string PreviousPageButtonToolTip { get; }
        string PrintButtonToolTip { get; }
        string PrintLayoutButtonToolTip { get; }
        string PrintLayoutMenuItemText { get; }
        string PrintMenuItemText { get; }
        string ProgressText { get; }
        string RefreshButtonToolTip { get; }
        string RefreshMenuItemText { get; }
        string SearchTextBoxToolTip { get; }
        string SelectAValue { get; }
        string SelectAll { get; }
        string StopButtonToolTip { get; }
        string StopMenuItemText { get; }
        string TextNotFound { get; }
        string TotalPagesToolTip { get; }
        string TrueValueText { get; }
        string UserNamePrompt { get; }
        string ViewReportButtonText { get; }
        string ViewReportButtonToolTip { get; }
        string ZoomControlToolTip { get; }
        string ZoomMenuItemText { get; }
        string ZoomToPageWidth { get; }
        string ZoomToWholePage { get; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Values = new List<string> { value };
        }

        public string Name { get; private set; }
        public List<string> Values { get; private set; }
    }

    public class ReportParameterInfo
    {
        public string Name { get; set; }
        public IList<string> Values { get; set; }
    }

    public class ReportParameterInfoCollection : ReadOnlyCollection<ReportParameterInfo>
    {
        public ReportParameterInfoCollection(IList<ReportParameterInfo> list) : base(list)
        {
        }

        public ReportParameterInfo this[string name]
        {
            get { return this.FirstOrDefault(p => p.Name == name); }
        }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportDataSourceCollection : Collection<ReportDataSource>
    {
    }

    public class SubreportProcessingEventArgs : EventArgs
    {
        public SubreportProcessingEventArgs(string reportPath, ReportParameterInfoCollection parameters)
        {
            ReportPath = reportPath;
            Parameters = parameters;
            DataSources = new ReportDataSourceCollection();
        }

        public string ReportPath { get; private set; }
        public ReportParameterInfoCollection Parameters { get; private set; }
        public ReportDataSourceCollection DataSources { get; private set; }
    }

    public delegate void SubreportProcessingEventHandler(object sender, SubreportProcessingEventArgs e);

    public class LocalReport : IDisposable
    {
        internal readonly List<ReportParameter> Parameters = new List<ReportParameter>();
        internal readonly List<string> Subreports = new List<string>();

        public LocalReport()
        {
            DataSources = new ReportDataSourceCollection();
        }

        public string DisplayName { get; set; }
        public ReportDataSourceCollection DataSources { get; private set; }
        public event SubreportProcessingEventHandler SubreportProcessing;

        /// <summary>
        /// The definition is ignored, so no layout, expressions or page settings apply;
        /// ReportViewer parses the RDLC here.
        /// </summary>
        public void LoadReportDefinition(Stream definition)
        {
        }

        public void ReleaseSandboxAppDomain()
        {
        }

        public void Dispose()
        {
            DataSources.Clear();
        }

        public void LoadSubreportDefinition(string name, Stream definition)
        {
            // Only the name is kept. ProcessSubreports later raises SubreportProcessing once per
            // name, passing the main report's parameters, whereas ReportViewer raises it as the
            // RDLC reaches each subreport, with that subreport's own parameters.
            if (!Subreports.Contains(name)) Subreports.Add(name);
        }

        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            // Any parameter name is accepted; ReportViewer throws for a name the report definition
            // does not declare.
            foreach (var parameter in parameters)
            {
                Parameters.RemoveAll(p => p.Name == parameter.Name);
                Parameters.Add(parameter);
            }
        }

        internal IEnumerable<ReportDataSource> ProcessSubreports()
        {
            var result = new List<ReportDataSource>();
            if (SubreportProcessing == null) return result;
            var info = new ReportParameterInfoCollection(Parameters.Select(p => new ReportParameterInfo { Name = p.Name, Values = p.Values }).ToList());
            foreach (var name in Subreports)
            {
                var args = new SubreportProcessingEventArgs(name, info);
                SubreportProcessing(this, args);
                result.AddRange(args.DataSources);
            }
            return result;
        }
    }

    public class ReportViewer : UserControl
    {
        private readonly FlowLayoutPanel pages = new FlowLayoutPanel
        {
            Dock = DockStyle.Fill,
            AutoScroll = true,
            FlowDirection = FlowDirection.TopDown,
            WrapContents = false
        };

        public ReportViewer()
        {
            LocalReport = new LocalReport();
            Controls.Add(pages);
        }

        public LocalReport LocalReport { get; private set; }
        public ProcessingMode ProcessingMode { get; set; }
        /// <summary>
        /// Stored only; there is no toolbar here for these texts or the Show flags to affect.
        /// </summary>
        public IReportViewerMessages Messages { get; set; }
        public bool ShowContextMenu { get; set; }
        public bool ShowFindControls { get; set; }
        public bool ShowParameterPrompts { get; set; }

        public void RefreshReport()
        {
            pages.SuspendLayout();
            pages.Controls.Clear();
            pages.Controls.Add(new Label { Text = LocalReport.DisplayName, AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
            var sources = LocalReport.DataSources.Concat(LocalReport.ProcessSubreports()).ToList();
            foreach (var source in sources)
            {
                pages.Controls.Add(new Label { Text = source.Name, AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
                var grid = new DataGridView
                {
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    RowHeadersVisible = false,
                    AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                    Width = Math.Max(400, Width - 30),
                    Height = 160
                };
                // Only IList values are bound, so a DataTable or DataSet shows an empty grid,
                // though ReportViewer accepts a DataTable as a data source.
                grid.DataSource = source.Value is IList ? source.Value : null;
                pages.Controls.Add(grid);
            }
            pages.ResumeLayout(true);
        }
    }
}
