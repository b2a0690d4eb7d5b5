/*
 * Response carrying the aged payables report in the shared generic report container, typed to
 * AgedPayableReportInformation and created in the constructor so a new response holds an empty
 * report rather than null.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetAgedPayablesReportResponse : BaseResponse
    {
        public GetAgedPayablesReportResponse()
        {
            AgedPayables = new Information.Report.ReportInformation<Information.AgedPayableReportInformation>();
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Information.Report.ReportInformation<Information.AgedPayableReportInformation> AgedPayables { get; set; }
    }
}
