/*
 * Request carrying the parameter list for the purchases-by-commodity report.
 */
#region

using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetPurchasesbyCommodityReportRequest : BaseRequest
    {
        public GetPurchasesbyCommodityReportRequest()
        {
            // Starts empty, so callers can append parameters without first creating the list.
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
