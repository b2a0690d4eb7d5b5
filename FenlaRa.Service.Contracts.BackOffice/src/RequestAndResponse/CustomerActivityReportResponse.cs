/*
 * Returns customer activity report results in a ReportInformation container typed to
 * CustomerActivityReportInformation; it pairs with the request that carries begin date, end date
 * and optional yard parameters.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains report results
    /// </summary>
    public class CustomerActivityReportResponse : BaseResponse
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CustomerActivityReportResponse()
        {
            // The container is created up front so a handler fills it in place and readers of an
            // unfilled response get an empty container, not null.
            CustomerActivity = new ReportInformation<CustomerActivityReportInformation>();
        }

        /// <summary>
        /// Customer Activity Report Result
        /// </summary> 
        [DataMember(IsRequired = true)]
        public ReportInformation<CustomerActivityReportInformation> CustomerActivity { get; set; }
    }
}
