// Stand-in for DevExpress.XtraReports (not served): a report keeps its bands and data source; building
// its document walks the bands over the data rows, fills each control from its bindings and keeps one
// line of texts per printed band. The export calls write those lines out as text (CSV, HTML and RTF get
// their plain text form; PDF and XLS(X) are plain tab-separated text). Nothing is laid out or drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// CreateDocument raises BeforePrint and takes the rows from DataSource, unwrapping a
    /// BindingSource. It then prints the bands in a fixed order. PrintRows filters and sorts the
    /// rows and pushes each one onto a context list, which Resolve searches innermost first. It
    /// also recurses into detail report bands in order of Level. Bind fills a band's whole control
    /// tree before GetTexts gives that band's line. Every export calls CreateDocument again before
    /// it writes.
    /// </summary>
    public class XtraReport : XtraReportBase, IReport
    {
        private List<List<string>> _lines;

        public XtraReport()
        {
            FormattingRuleSheet = new FormattingRuleCollection();
        }

        public Margins Margins { get; set; }

        public string Version { get; set; }

        public FormattingRuleCollection FormattingRuleSheet { get; private set; }

        public event PrintEventHandler BeforePrint;

        protected virtual void OnBeforePrint(PrintEventArgs e)
        {
            BeforePrint?.Invoke(this, e);
        }

        /// <summary>Builds the text document: one line of control texts per printed band.</summary>
        public void CreateDocument()
        {
            OnBeforePrint(new PrintEventArgs());
            _lines = new List<List<string>>();
            var rows = RootRows().ToList();
            // Bands printed once read their bindings from the first row.
            var root = new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>(DataMember ?? string.Empty, rows.FirstOrDefault()) };
            PrintOnce<TopMarginBand>(this, root);
            PrintOnce<ReportHeaderBand>(this, root);
            PrintOnce<PageHeaderBand>(this, root);
            PrintRows(this, DataMember ?? string.Empty, rows, root);
            PrintOnce<ReportFooterBand>(this, root);
            PrintOnce<PageFooterBand>(this, root);
            PrintOnce<BottomMarginBand>(this, root);
        }

        public void ExportToPdf(string path)
        {
            using (var stream = File.Create(path))
            {
                ExportToPdf(stream);
            }
        }

        public void ExportToPdf(Stream stream) => Write(stream, "\t", OneLine);

        public void ExportToXls(Stream stream) => Write(stream, "\t", OneLine);

        public void ExportToXlsx(Stream stream) => Write(stream, "\t", OneLine);

        public void ExportToCsv(Stream stream) => Write(stream, ",", line => "\"" + line.Replace("\"", "\"\"") + "\"");

        public void ExportToHtml(Stream stream)
        {
            Write(stream, "<html><body>", "</body></html>", "</td><td>",
                  text => System.Net.WebUtility.HtmlEncode(text), "<table><tr><td>", "</td></tr></table>");
        }

        public void ExportToRtf(Stream stream)
        {
            Write(stream, @"{\rtf1\ansi", "}", @"\tab ",
                  text => OneLine(text.Replace(@"\", @"\\").Replace("{", @"\{").Replace("}", @"\}"), @"\line "), string.Empty, @"\par");
        }

        /// <summary>A value's line breaks, so that each printed band stays one line of the export.</summary>
        private static string OneLine(string text) => OneLine(text, " ");

        private static string OneLine(string text, string lineBreak) => text.Replace("\r\n", "\n").TrimEnd('\n').Replace("\n", lineBreak);

        private void Write(Stream stream, string separator, Func<string, string> escape)
        {
            Write(stream, null, null, separator, escape, string.Empty, string.Empty);
        }

        private void Write(Stream stream, string head, string tail, string separator, Func<string, string> escape, string lineStart, string lineEnd)
        {
            CreateDocument();
            // The caller owns the stream, so the writer leaves it open.
            using (var writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true))
            {
                if (head != null)
                    writer.WriteLine(head);
                foreach (var line in _lines)
                {
                    writer.WriteLine(lineStart + string.Join(separator, line.Select(escape)) + lineEnd);
                }
                if (tail != null)
                    writer.WriteLine(tail);
            }
        }

        private IEnumerable<object> RootRows()
        {
            var source = DataSource is BindingSource ? ((BindingSource)DataSource).DataSource : DataSource;
            if (source == null || source is Type)
            {
                // Without data the detail band prints once.
                return new object[] { null };
            }
            return AsRows(source);
        }

        private static IEnumerable<object> AsRows(object value)
        {
            if (value == null)
                return Enumerable.Empty<object>();
            if (value is IEnumerable && !(value is string))
                return ((IEnumerable)value).Cast<object>();
            return new[] { value };
        }

        private void PrintOnce<T>(XtraReportBase container, List<KeyValuePair<string, object>> context) where T : Band
        {
            foreach (var band in container.Bands.Items.OfType<T>())
            {
                Print(band, context);
            }
        }

        private void PrintRows(XtraReportBase container, string member, IEnumerable<object> rows, List<KeyValuePair<string, object>> context)
        {
            var detail = container.Bands.Items.OfType<DetailBand>().FirstOrDefault();
            rows = Filter(rows, container.FilterString);
            if (detail != null)
            {
                foreach (var field in Enumerable.Reverse(detail.SortFields))
                {
                    var name = field.FieldName;
                    if (field.SortOrder == XRColumnSortOrder.Ascending)
                        rows = rows.OrderBy(row => GetValue(row, name) as IComparable).ToList();
                    else if (field.SortOrder == XRColumnSortOrder.Descending)
                        rows = rows.OrderByDescending(row => GetValue(row, name) as IComparable).ToList();
                }
            }

            // Group headers and footers print once here, around all the rows. DevExpress repeats
            // them for each group when GroupFields are set.
            PrintOnce<GroupHeaderBand>(container, context);
            foreach (var row in rows)
            {
                context.Add(new KeyValuePair<string, object>(member, row));
                if (detail != null)
                {
                    Print(detail, context);
                }
                foreach (var detailReport in container.Bands.Items.OfType<DetailReportBand>().OrderBy(band => band.Level))
                {
                    var childMember = detailReport.DataMember ?? string.Empty;
                    var childRows = AsRows(Resolve(childMember, context)).ToList();
                    if (childRows.Count > 0)
                    {
                        PrintRows(detailReport, childMember, childRows, context);
                    }
                }
                context.RemoveAt(context.Count - 1);
            }
            PrintOnce<GroupFooterBand>(container, context);
        }

        private static IEnumerable<object> Filter(IEnumerable<object> rows, string filter)
        {
            // Only a single comparison of one member with a quoted string, using =, <> or !=, is
            // understood here. Any other filter string leaves the rows unfiltered, whereas
            // DevExpress evaluates FilterString as a full criteria expression.
            var match = string.IsNullOrEmpty(filter) ? null : Regex.Match(filter, @"^\s*\[([\w.]+)\]\s*(=|<>|!=)\s*'(.*)'\s*$");
            if (match == null || !match.Success)
                return rows;
            var member = match.Groups[1].Value;
            var equal = match.Groups[2].Value == "=";
            var text = match.Groups[3].Value;
            return rows.Where(row => (Convert.ToString(GetValue(row, member), CultureInfo.InvariantCulture) == text) == equal).ToList();
        }

        private void Print(Band band, List<KeyValuePair<string, object>> context)
        {
            if (!band.Visible)
                return;
            Bind(band, context);
            var line = band.GetTexts().ToList();
            if (line.Count > 0)
            {
                _lines.Add(line);
            }
        }

        private static void Bind(XRControl control, List<KeyValuePair<string, object>> context)
        {
            foreach (var binding in control.DataBindings)
            {
                var value = Resolve(binding.DataMember ?? string.Empty, context);
                string text;
                if (value == null)
                    text = control.NullValueText;
                else if (!string.IsNullOrEmpty(binding.FormatString))
                    text = string.Format(CultureInfo.CurrentCulture, binding.FormatString, value);
                else
                    text = Convert.ToString(value, CultureInfo.CurrentCulture);
                control.ApplyBinding(binding.PropertyName, value, text);
            }
            foreach (var child in control.Controls.Items)
            {
                Bind(child, context);
            }
        }

        /// <summary>A member path ("List.Item.Value") is read from the innermost row whose list it starts with.</summary>
        private static object Resolve(string member, List<KeyValuePair<string, object>> context)
        {
            for (var i = context.Count - 1; i >= 0; i--)
            {
                var prefix = context[i].Key;
                if (prefix.Length == 0)
                    return GetValue(context[i].Value, member);
                if (member == prefix)
                    return context[i].Value;
                if (member.StartsWith(prefix + ".", StringComparison.Ordinal))
                    return GetValue(context[i].Value, member.Substring(prefix.Length + 1));
            }
            return null;
        }

        private static object GetValue(object row, string path)
        {
            object value = row;
            if (string.IsNullOrEmpty(path))
                return value;
            foreach (var name in path.Split('.'))
            {
                if (value is IEnumerable && !(value is string))
                    value = ((IEnumerable)value).Cast<object>().FirstOrDefault();
                if (value == null)
                    return null;
                var type = value.GetType();
                var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                if (property != null)
                {
                    value = property.GetValue(value, null);
                    continue;
                }
                var field = type.GetField(name, BindingFlags.Public | BindingFlags.Instance);
                if (field == null)
                    return null;
                value = field.GetValue(value);
            }
            return value;
        }
    }
}
