/*
 * Sends commodity tier prices as ExportImportCommodityTierPriceInformation rows, the tiered
 * counterpart of the flat list pricing request. TierPricing starts as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveCommodityTierPricingRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public List<ExportImportCommodityTierPriceInformation> TierPricing
        {
            get;
            set;
        }

        public SaveCommodityTierPricingRequest()
        {
            this.TierPricing = new List<ExportImportCommodityTierPriceInformation>();
        }
    }
}
