/*
 * Stores a saved report template for a user at a yard: a name, an XML body and a reference Guid,
 * plus the batch email links that use it.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class ReportTemplate
    {
        public ReportTemplate()
        {
            this.BatchReportEmailReportTemplateXLinks = new HashSet<BatchReportEmailReportTemplateXLink>();
        }
        public System.Guid Id { get; set; }
        public System.Guid UserId { get; set; }
        public System.Guid YardId { get; set; }
        public string Xml { get; set; }
        /// <summary>
        /// ReferenceId has no matching reference property, so code that reads it must resolve it by
        /// itself.
        /// </summary>
        public System.Guid ReferenceId { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<BatchReportEmailReportTemplateXLink> BatchReportEmailReportTemplateXLinks { get; set; }
        public virtual User User { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
