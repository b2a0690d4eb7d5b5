/*
 * Logs one generation run of a government report template, storing the start and end dates it
 * covered and when the entry was created.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class GovernmentReportGenerationLog
    {
        public System.Guid Id { get; set; }
        public System.Guid GovernmentReportTemplateId { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public System.DateTime DateCreated { get; set; }
    
        public virtual GovernmentReportTemplate GovernmentReportTemplate { get; set; }
    }
}
