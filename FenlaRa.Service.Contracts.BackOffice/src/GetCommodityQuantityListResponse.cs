/*
 * Reply listing quantities as CommodityQuantityListInformation items. This is a different type
 * from the UserDefinedListValueQuickInformation quantities in the combo-lists reply, and the list
 * starts empty.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityQuantityListResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetCommodityQuantityListResponse()
            : base()
        {
            CommodityQuantities = new List<CommodityQuantityListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CommodityQuantityListInformation> CommodityQuantities { get; set; }
    }
}
