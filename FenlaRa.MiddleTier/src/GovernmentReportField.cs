/*
 * Describes one data field a government report template can draw on: its source table and column,
 * an optional foreign-key table, column and link column, a user-created flag and a template type,
 * plus the template placements that use it.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public partial class GovernmentReportField
    {
        public GovernmentReportField()
        {
            this.GovernmentReportFieldItemReportTemplateXLinks = new HashSet<GovernmentReportFieldItemReportTemplateXLink>();
        }
    
        public System.Guid Id { get; set; }
        public string FieldTable { get; set; }
        public string FieldName { get; set; }
        public string Description { get; set; }
        public string FKTableName { get; set; }
        public string FKFieldName { get; set; }
        public string FKLinkFieldName { get; set; }
        public bool UserCreated { get; set; }
        public int TemplateType { get; set; }
    
        public virtual ICollection<GovernmentReportFieldItemReportTemplateXLink> GovernmentReportFieldItemReportTemplateXLinks { get; set; }
    }
}
