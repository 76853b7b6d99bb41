// Stand-in for DevExpress.XtraReports (not served): designer attributes the report controls carry.
using System;
using System.ComponentModel;

namespace DevExpress.XtraReports
{
    /// <summary>Names the property a binding without a property name goes to.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DefaultBindablePropertyAttribute : Attribute
    {
        public DefaultBindablePropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>What a preview or print call takes: a report that can build its document.</summary>
    public interface IReport
    {
        void CreateDocument();
    }
}

namespace DevExpress.XtraReports.Localization
{
    public enum ReportStringId
    {
        UD_Data
    }

    /// <summary>Designer category, named by a localizable string id.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class SRCategoryAttribute : CategoryAttribute
    {
        public SRCategoryAttribute(ReportStringId id) : base(id.ToString())
        {
        }
    }
}
