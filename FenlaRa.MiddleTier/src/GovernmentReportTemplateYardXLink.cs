/*
 * Joins a government report template to a yard and adds an optional start and end check number for
 * that pairing.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class GovernmentReportTemplateYardXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid GovernmentReportTemplateId { get; set; }
        public System.Guid YardId { get; set; }
        public Nullable<int> StartCheckNumber { get; set; }
        public Nullable<int> EndCheckNumber { get; set; }
    
        public virtual GovernmentReportTemplate GovernmentReportTemplate { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
