// Stand-in for Telerik Reporting (a report renderer not served by any registry): the report definition objects the client loads, fills and binds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    public class ReportItemBase
    {
        public string Name { get; set; }
        public ItemCollection Items { get; } = new ItemCollection();

        public class ItemCollection : List<ReportItemBase>
        {
            public ReportItemBase[] Find(string name, bool recursive)
            {
                return Find(item => item.Name == name, recursive).ToArray();
            }

            public ReportItemBase[] Find(Type type, bool recursive)
            {
                return Find(type.IsInstanceOfType, recursive).ToArray();
            }

            private IEnumerable<ReportItemBase> Find(Func<ReportItemBase, bool> match, bool recursive)
            {
                foreach (var item in this)
                {
                    if (match(item)) yield return item;
                    if (!recursive) continue;
                    foreach (var child in item.Items.Find(match, true)) yield return child;
                }
            }
        }
    }

    // Any layout element without a type of its own here (sections, text boxes, panels...).
    public class ReportItem : ReportItemBase
    {
        public Unit Height { get; set; }
    }

    public class DetailSection : ReportItem
    {
    }

    public class Table : ReportItem
    {
        public object DataSource { get; set; }
    }

    public class SubReport : ReportItem
    {
        public Report ReportSource { get; set; }
    }

    public class Report : ReportItemBase
    {
        public object DataSource { get; set; }
        public ReportParameterCollection ReportParameters { get; } = new ReportParameterCollection();
        public PageSettings PageSettings { get; } = new PageSettings();
        internal IList DataSources { get; } = new ArrayList();
    }

    public class PageSettings
    {
        public PaperKind PaperKind { get; set; } = PaperKind.Letter;
        public bool ContinuousPaper { get; set; }
        public SizeU PaperSize { get; set; }
    }

    public class ReportParameterCollection : List<ReportParameter>
    {
        public ReportParameter this[string name]
        {
            get { return this.FirstOrDefault(parameter => parameter.Name == name); }
        }
    }

    public enum ReportParameterType
    {
        Boolean,
        DateTime,
        Integer,
        Float,
        String
    }

    public class ReportParameter
    {
        public ReportParameter()
        {
        }

        public ReportParameter(string name, ReportParameterType type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public ReportParameterType Type { get; set; }
        public object Value { get; set; }
        public bool Visible { get; set; }
        public bool AllowBlank { get; set; }
        public bool AllowNull { get; set; }
        public bool AutoRefresh { get; set; }
    }

    public class ObjectDataSource
    {
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }

    public class SqlDataSource
    {
        public string ConnectionString { get; set; }
    }

    public abstract class ReportSource
    {
    }

    public class InstanceReportSource : ReportSource
    {
        public Report ReportDocument { get; set; }
    }
}
