/*
 * Sends CommodityScalePriceInformation entries so commodity scale prices are saved in one call.
 * CommodityScalePrices starts as an empty list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveCommodityScalePriceRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public List<CommodityScalePriceInformation> CommodityScalePrices
        {
            get;
            set;
        }

        public SaveCommodityScalePriceRequest()
        {
            this.CommodityScalePrices = new List<CommodityScalePriceInformation>();
        }
    }    
}
