/*
 * Declares a report request with no members of its own, and a response that returns the commodity
 * line items as a plain list. Other report responses in this namespace use the ReportInformation
 * container instead.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
#region references
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
#endregion


    //---------------------------------
    // GET COMMODITY 01 REPORT
    //---------------------------------
    public class GetCommodity01ReportRequest : BaseRequest
    {
        /// <summary>
        /// Adds nothing to BaseRequest, so anything the report needs has to travel in the inherited
        /// members.
        /// </summary>
        public GetCommodity01ReportRequest() { }
    }

  
    public class GetCommodity01ReportResponse : BaseResponse
    {
        public GetCommodity01ReportResponse() { CommodityLineItems = new List<Commodity01ReportInformation>(); }

        [DataMember(IsRequired = true)]
        public List<Commodity01ReportInformation> CommodityLineItems { get; set; }
    }
}
