/*
 * Request holding the report parameters for the user position report.
 */
#region

using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class UserPositionReportRequest : BaseRequest
    {
        public UserPositionReportRequest()
        {
            // Starts as an empty list, so parameters can be appended right after construction, and
            // assigning a new list replaces it entirely.
            Parameters = new List<ReportParameterInformation>();
        }

        /// <summary>
        ///     Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
