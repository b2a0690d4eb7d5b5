/*
 * Request for the customer settlement report, with its settings passed as a list of report
 * parameters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCustomerSettlementReportRequest : BaseRequest
    {
        public GetCustomerSettlementReportRequest() : base()
        {
            // Empty list by default, so parameters can be added without a null check.
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
