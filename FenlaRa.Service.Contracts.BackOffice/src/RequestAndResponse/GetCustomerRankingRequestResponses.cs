using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Customer;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Class for requesting the customer ranking report
    /// </summary>
    public class GetCustomerRankingReportRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetCustomerRankingReportRequest"/> class.
        /// </summary>
        public GetCustomerRankingReportRequest()
        {
            // Filters go in as report parameters; an empty list sends no filter.
            Parameters = new System.Collections.Generic.List<ReportParameterInformation>();
        }

        /// <summary>
        /// List of report parameters used to send filter selections to the service
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<ReportParameterInformation> Parameters { get; set; }
    }

    /// <summary>
    /// Class for responding to the customer ranking report request
    /// </summary>
    public class GetCustomerRankingReportResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetCustomerRankingReportResponse"/> class.
        /// </summary>
        public GetCustomerRankingReportResponse()
        {
            // Pre-built so the ranking report is never null, even on failure.
            CustomerRanking = new ReportInformation<CustomerRankingReportInformation>();
        }

        /// <summary>
        /// The report of customer rankings
        /// </summary>
        [DataMember(IsRequired = true)]
        public ReportInformation<CustomerRankingReportInformation> CustomerRanking { get; set; }
    }
}
