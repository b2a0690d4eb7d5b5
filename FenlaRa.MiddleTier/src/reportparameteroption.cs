/*
 * Holds one preset value for a report parameter, with a Sequence to order it among the parameter's
 * other options.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class ReportParameterOption
    {
        public System.Guid Id { get; set; }
        public System.Guid ReportParameterId { get; set; }
        public string Value { get; set; }
        public int Sequence { get; set; }
    
        public virtual ReportParameter ReportParameter { get; set; }
    }
}
