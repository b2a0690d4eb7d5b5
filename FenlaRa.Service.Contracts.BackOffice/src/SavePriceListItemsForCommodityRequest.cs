/*
 * Sends SpecialPriceListValueInformation rows without a price list header, unlike
 * SavePriceListItemRequest. PriceListValues starts as an empty list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SavePriceListItemsForCommodityRequest : BaseRequest
    {        
        [DataMember( IsRequired = true )]
        public List<SpecialPriceListValueInformation> PriceListValues
        {
            get;
            set;
        }

        public SavePriceListItemsForCommodityRequest()
        {
            this.PriceListValues = new List<SpecialPriceListValueInformation>();
        }
    }
}
