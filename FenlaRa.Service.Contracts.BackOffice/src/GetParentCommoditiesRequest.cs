/*
 * Request/response pair for listing parent commodities. A single request flag turns an inventory
 * filter on.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetParentCommoditiesRequest : BaseRequest
    {
        public GetParentCommoditiesRequest()
            : base()
        {
            // The filter flag starts off.
            IsInventoryFilterOn = false;
        }

        [DataMember(IsRequired = true)]
        public bool IsInventoryFilterOn { get; set; }
    }

    [DataContract]
    public class GetParentCommoditiesResponse : BaseResponse
    {
        /// <summary>
        /// Unlike most responses here, Commodities is not set in the constructor and stays null
        /// until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<CommodityListInformation> Commodities { get; set; }

        public GetParentCommoditiesResponse()
            : base()
        {
        }
    }
}
