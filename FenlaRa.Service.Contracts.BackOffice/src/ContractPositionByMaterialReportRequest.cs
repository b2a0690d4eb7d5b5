/*
 * Request for the contract-position-by-material report. Its report parameters sit in a required
 * list, created empty so callers can append to it without allocating first.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    using RequestAndResponse;
    using RequestAndResponse.Report;

    public class ContractPositionByMaterialReportRequest : BaseRequest
    {
        public ContractPositionByMaterialReportRequest()
        {
            this.Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
