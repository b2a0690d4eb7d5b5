/*
 * Reply carrying government report output in three forms: ReportOutputInformation entries, a list
 * of row strings and an Xml string.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GovernmentReportOutputResponse : BaseResponse
    {
        public GovernmentReportOutputResponse()
        {
            // Each member starts empty rather than null, so a fresh response has no rows, no
            // output entries and an empty Xml string.
            ReportOutput = new List<ReportOutputInformation>();
            ReportRows = new List<string>();
            Xml = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public List<ReportOutputInformation> ReportOutput { get; set; }

        [DataMember(IsRequired = true)]
        public List<string> ReportRows { get; set; }

        [DataMember(IsRequired = true)]
        public string Xml { get; set; }
    }
}
