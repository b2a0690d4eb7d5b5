/*
 * Sends commodity prices as ExportImportCommodityPriceInformation rows, the flat counterpart of
 * the tier pricing request. PricingList starts as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveCommodityListPricingRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public List<ExportImportCommodityPriceInformation> PricingList
        {
            get;
            set;
        }

        public SaveCommodityListPricingRequest()
        {
            this.PricingList = new List<ExportImportCommodityPriceInformation>();
        }
    }
}
