/*
 * Carries the parameters for a commodity price change report as a list of
 * ReportParameterInformation entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains report request to get Commodity Price change
    /// </summary>
    public class CommodityPriceChangeReportRequest : BaseRequest
    {
        public CommodityPriceChangeReportRequest()
        {
            // The list starts empty rather than null, so callers can append parameters straight
            // away, and an unfilled request still serializes with an empty list.
            Parameters = new List<ReportParameterInformation>();
        }

        /// <summary>
        /// Report parameters 
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
