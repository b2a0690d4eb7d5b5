/*
 * Describes one input of a report: its name, captions, type, default, optional and filter flags,
 * and display sequence, along with any preset options.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class ReportParameter
    {
        public ReportParameter()
        {
            this.ReportParameterOptions = new HashSet<ReportParameterOption>();
        }
        public System.Guid Id { get; set; }
        public System.Guid ReportId { get; set; }
        public string ParameterName { get; set; }
        public string Caption { get; set; }
        public int ParameterType { get; set; }
        public string DefaultValue { get; set; }
        public bool IsOptional { get; set; }
        /// <summary>
        /// Sequence orders this parameter among the report's others. No uniqueness or range is
        /// enforced here.
        /// </summary>
        public int Sequence { get; set; }
        public bool IsFilter { get; set; }
        /// <summary>
        /// Caption2 and Caption3 are extra caption strings beside Caption, all optional and
        /// unchecked.
        /// </summary>
        public string Caption2 { get; set; }
        public string Caption3 { get; set; }
    
        public virtual Report Report { get; set; }
        public virtual ICollection<ReportParameterOption> ReportParameterOptions { get; set; }
    }
}
