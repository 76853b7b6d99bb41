// Stand-in for DevExpress.XtraReports (not served): report controls keep the values the designer code
// sets and the texts their bindings give; each writes its text into the text document. Nothing is laid out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraCharts;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    /// <summary>
    /// Each control keeps its children in an XRControlCollection, which sets their Parent, and
    /// keeps its bindings in DataBindings. When the report builds its document, it calls
    /// ApplyBinding with each resolved value and then calls GetTexts. GetTexts yields the control's
    /// own text and then, depth first, the texts of its visible children. Check boxes, page info
    /// and charts yield their own texts instead of this.
    /// </summary>
    public class StylePriority
    {
        public bool UseFont { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseBorderColor { get; set; }
        public bool UseBorders { get; set; }
        public bool UseBorderWidth { get; set; }
        public bool UsePadding { get; set; }
        public bool UseTextAlignment { get; set; }
    }

    public class XRControlCollection : IEnumerable
    {
        private readonly List<XRControl> _items = new List<XRControl>();
        private readonly XRControl _owner;

        public XRControlCollection(XRControl owner)
        {
            _owner = owner;
        }

        public int Count => _items.Count;

        public XRControl this[int index] => _items[index];

        /// <summary>A control already held stays where it is (derived reports add the base's bands again).</summary>
        public void Add(XRControl control)
        {
            if (_items.Contains(control))
                return;
            control.Parent = _owner;
            _items.Add(control);
        }

        public void AddRange(XRControl[] controls)
        {
            foreach (var control in controls)
            {
                Add(control);
            }
        }

        public void Remove(XRControl control)
        {
            _items.Remove(control);
        }

        public void SetChildIndex(XRControl control, int index)
        {
            if (_items.Remove(control))
            {
                _items.Insert(Math.Min(index, _items.Count), control);
            }
        }

        public IEnumerator GetEnumerator() => _items.GetEnumerator();

        internal IEnumerable<XRControl> Items => _items;
    }

    /// <summary>Binds a control property to a data member path; the value is formatted with FormatString.</summary>
    public class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember) : this(propertyName, dataSource, dataMember, null)
        {
        }

        public XRBinding(string propertyName, object dataSource, string dataMember, string formatString)
        {
            PropertyName = propertyName;
            DataSource = dataSource;
            DataMember = dataMember;
            FormatString = formatString;
        }

        public string PropertyName { get; private set; }
        public object DataSource { get; private set; }
        public string DataMember { get; private set; }
        public string FormatString { get; set; }
    }

    public class XRBindingCollection : List<XRBinding>
    {
    }

    public class FormattingRuleFormatting
    {
        public DefaultBoolean Visible { get; set; }
    }

    public class FormattingRule
    {
        public FormattingRule()
        {
            Formatting = new FormattingRuleFormatting();
        }

        public string Name { get; set; }
        public string Condition { get; set; }
        public FormattingRuleFormatting Formatting { get; private set; }
    }

    public class FormattingRuleCollection : List<FormattingRule>
    {
    }

    public class XRControl : Component, ISupportInitialize
    {
        public XRControl()
        {
            Controls = new XRControlCollection(this);
            DataBindings = new XRBindingCollection();
            StylePriority = new StylePriority();
            FormattingRules = new FormattingRuleCollection();
            Visible = true;
        }

        public string Name { get; set; }
        public virtual string Text { get; set; }
        public XRControl Parent { get; internal set; }
        public XRControlCollection Controls { get; protected set; }
        public XRBindingCollection DataBindings { get; private set; }
        /// <summary>
        /// The rules are only kept here: building the text document never evaluates their
        /// conditions. DevExpress applies a matching rule's formatting, such as Visible.
        /// </summary>
        public FormattingRuleCollection FormattingRules { get; private set; }
        public StylePriority StylePriority { get; private set; }
        public object Tag { get; set; }
        public bool Visible { get; set; }
        public SizeF SizeF { get; set; }
        public PointFloat LocationFloat { get; set; }
        public float HeightF { get; set; }
        public PaddingInfo Padding { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }
        public Color BorderColor { get; set; }
        public float BorderWidth { get; set; }
        public BorderSide Borders { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool KeepTogether { get; set; }
        public bool WordWrap { get; set; }
        public string NullValueText { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        /// <summary>Puts a bound value on the property the binding names.</summary>
        internal virtual void ApplyBinding(string propertyName, object value, string text)
        {
            // Only Text takes a bound value in this stub, and a binding to any other property,
            // such as Tag, is ignored. DevExpress sets whichever property the binding names.
            if (propertyName == "Text")
            {
                Text = text;
            }
        }

        /// <summary>The text this control adds to its band's line in an export.</summary>
        internal virtual IEnumerable<string> GetTexts()
        {
            if (!string.IsNullOrEmpty(Text))
            {
                yield return Text;
            }

            foreach (var child in Controls.Items)
            {
                if (child.Visible)
                {
                    foreach (var text in child.GetTexts())
                    {
                        yield return text;
                    }
                }
            }
        }
    }

    public class XRLabel : XRControl
    {
        public bool AutoWidth { get; set; }
    }

    public class XRTableCell : XRLabel
    {
        public double Weight { get; set; }
    }

    public class XRTableRow : XRControl
    {
        public XRControlCollection Cells => Controls;
        public double Weight { get; set; }
    }

    public class XRTable : XRControl
    {
        public XRControlCollection Rows => Controls;
    }

    public class XRLine : XRControl
    {
        public int LineWidth { get; set; }
    }

    public class XRPictureBox : XRControl
    {
        public Image Image { get; set; }
        public ImageSizeMode Sizing { get; set; }

        internal override void ApplyBinding(string propertyName, object value, string text)
        {
            if (propertyName == "Image")
            {
                Image = value as Image;
            }
        }
    }

    public class XRCheckBox : XRControl
    {
        public CheckState CheckState { get; set; }

        internal override void ApplyBinding(string propertyName, object value, string text)
        {
            if (propertyName == "CheckState")
            {
                CheckState = value is bool && (bool)value ? CheckState.Checked
                           : value is CheckState ? (CheckState)value : CheckState.Unchecked;
                return;
            }
            base.ApplyBinding(propertyName, value, text);
        }

        internal override IEnumerable<string> GetTexts()
        {
            yield return (CheckState == CheckState.Checked ? "[x] " : "[ ] ") + Text;
        }
    }

    /// <summary>Page number or date; the text document is one page.</summary>
    public class XRPageInfo : XRLabel
    {
        public XRPageInfo()
        {
            PageInfo = PageInfo.NumberOfTotal;
        }

        public PageInfo PageInfo { get; set; }
        public string Format { get; set; }

        internal override IEnumerable<string> GetTexts()
        {
            switch (PageInfo)
            {
                case PageInfo.DateTime:
                    yield return string.IsNullOrEmpty(Format) ? DateTime.Now.ToString() : string.Format(Format, DateTime.Now);
                    break;
                default:
                    yield return string.Format(string.IsNullOrEmpty(Format) ? "{0}" : Format, 1, 1);
                    break;
            }
        }
    }

    /// <summary>Chart in a report: writes each series' points as "argument: value".</summary>
    public class XRChart : XRControl
    {
        public XRChart()
        {
            Series = new SeriesCollection();
        }

        public SeriesCollection Series { get; private set; }

        internal override IEnumerable<string> GetTexts()
        {
            foreach (var series in Series)
            {
                foreach (var point in series.Points)
                {
                    yield return string.Format("{0}: {1}", point.Argument, string.Join(" ", point.Values));
                }
            }
        }
    }
}
