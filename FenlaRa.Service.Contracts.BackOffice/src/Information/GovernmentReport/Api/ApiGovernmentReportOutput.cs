using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport.Api
{
    /// <summary>
    /// API Government Report Output Information
    /// </summary>
    public class ApiGovernmentReportOutput
    {
        /// <summary>
        /// All members start empty, so an output with no rows still returns empty lists and an
        /// empty XML string.
        /// </summary>
        public ApiGovernmentReportOutput()
        {
            ReportOutput = new List<ReportOutputInformation>();
            ReportRows = new List<string>();
            Xml = string.Empty;
        }

        /// <summary>
        /// Government Report Output Information <see cref="ReportOutputInformation"/>
        /// </summary>
        public List<ReportOutputInformation> ReportOutput { get; set; }

        /// <summary>
        /// Rows colelct from data
        /// </summary>
        public List<string> ReportRows{ get; set; }
        
        /// <summary>
        /// Generated file XML string
        /// </summary>
        public string Xml { get; set; }
    }
}
