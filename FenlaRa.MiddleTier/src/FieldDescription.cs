/*
 * Describes one field of a table by table and field name, with a display name, a FieldDescription1
 * text and several optional short flags.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class FieldDescription
    {
        public string TableName { get; set; }
        public string FieldName { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Each flag is a Nullable&lt;short&gt;, so null is a distinct state from zero.
        /// </summary>
        public Nullable<short> Visible { get; set; }
        public Nullable<short> Searchable { get; set; }
        public string FieldDescription1 { get; set; }
        public Nullable<short> PriLookupFlag { get; set; }
        public Nullable<short> PriSearchFlag { get; set; }
        public Nullable<short> HTMLSummary { get; set; }
    }
}
