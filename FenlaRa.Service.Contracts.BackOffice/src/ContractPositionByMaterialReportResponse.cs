/*
 * Response for the contract-position-by-material report. ReportData wraps the report rows in the
 * generic ReportInformation container, which the constructor creates and which is marked required
 * for serialization.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System.Runtime.Serialization;

    using Information.Report;
    using RequestAndResponse;

    public class ContractPositionByMaterialReportResponse : BaseResponse
    {
        public ContractPositionByMaterialReportResponse()
        {
            this.ReportData = new ReportInformation<ContractPositionByMaterialReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public ReportInformation<ContractPositionByMaterialReportInformation> ReportData { get; set; }
    }
}
