/*
 * Response contract wrapping the report data in a ReportInformation typed to
 * DuplicateCustomerReportInformation.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DuplicateCustomerReportResponse : RequestAndResponse.BaseResponse
    {
        public DuplicateCustomerReportResponse()
        {
            // Created up front so a freshly built response has a non-null ReportData.
            ReportData = new Information.Report.ReportInformation<DuplicateCustomerReportInformation>();
        }

        [DataMember( IsRequired = true )]
        public Information.Report.ReportInformation<DuplicateCustomerReportInformation> ReportData { get; set; }
    }
}
