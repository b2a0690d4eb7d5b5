/*
 * Request/response pair for copying pricing from parent commodities to yards. Three flags choose
 * which kinds of price data go along: scale prices, tier prices and rewards. The response carries
 * only BaseResponse's members.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CopyParentPricingRequest : BaseRequest
    {
        public CopyParentPricingRequest()
            : base()
        {
            // Both lists start empty and all three flags start false. A request built in code
            // therefore names no commodity, no yard and no price kind until the caller sets them.
            ParentCommodityList = new List<CommodityListInformation>();
            YardList = new List<YardListInformation>();
            CopyScalePrices = false;
            CopyTierPrices = false;
            CopyRewards = false;
        }

        /// <summary>
        /// DataContractSerializer does not run this constructor when it deserializes, so these
        /// defaults hold only for requests created in code.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool CopyRewards { get; set; }

        [DataMember(IsRequired = true)]
        public bool CopyScalePrices { get; set; }

        [DataMember(IsRequired = true)]
        public bool CopyTierPrices { get; set; }

        [DataMember(IsRequired = true)]
        public List<CommodityListInformation> ParentCommodityList { get; set; }

        [DataMember(IsRequired = true)]
        public List<YardListInformation> YardList { get; set; }
    }

    [DataContract]
    public class CopyParentPricingResponse : BaseResponse
    {
        public CopyParentPricingResponse()
            : base()
        {
        }
    }
}
