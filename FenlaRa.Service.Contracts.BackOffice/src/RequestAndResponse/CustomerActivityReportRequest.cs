using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains request for Customer Activity Report
    /// </summary>
    public class CustomerActivityReportRequest : BaseRequest
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CustomerActivityReportRequest()
        {
            // Starts empty so the required Parameters member is always sent; the handler expects
            // Begin Date and End Date, with Yard optional.
            Parameters = new List<ReportParameterInformation>();
        }

        /// <summary>
        /// Parameters for report, 
        /// Begin Date, 
        /// End Date, 
        /// Yard, (Optional)
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
