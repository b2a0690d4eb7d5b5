/*
 * Request for a receipt report: a list of report parameters, a yard id and a sorting flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReceiptReportRequest : BaseRequest
    {
        public GetReceiptReportRequest()
        {
            // Sorting is off and the parameter list empty by default.
            AllowSort = false;
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public bool AllowSort { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }

        /// <summary>
        /// The constructor does not set YardId, so it holds the Guid default, Guid.Empty, until
        /// assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
