using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains Information about EZ Cash Payment Report
    /// </summary>
    public class EZCashPaymentReportResponse : BaseResponse
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EZCashPaymentReportResponse()
        {
            // Created up front so the required result is present even when no payments match the
            // parameters.
            EZCashPayment = new ReportInformation<EZCashPaymentReportInformation>();
        }

        /// <summary>
        /// EZ Cash Payment Report Result
        /// </summary>    
        [DataMember(IsRequired = true)]
        public ReportInformation<EZCashPaymentReportInformation> EZCashPayment { get; set; }
    }
}
