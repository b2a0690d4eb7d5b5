/*
 * Links one report to one user-defined list value, letting a report carry many tag values.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class ReportAndReportTagUdlvXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid ReportId { get; set; }
        public System.Guid UserDefinedListValueId { get; set; }
    
        public virtual Report Report { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
    }
}
