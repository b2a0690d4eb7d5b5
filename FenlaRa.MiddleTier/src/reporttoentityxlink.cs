/*
 * Links a report to any object through RefId, which, unlike ReportId, has no typed reference
 * property.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class ReportToEntityXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid RefId { get; set; }
        public System.Guid ReportId { get; set; }
    
        public virtual Report Report { get; set; }
    }
}
