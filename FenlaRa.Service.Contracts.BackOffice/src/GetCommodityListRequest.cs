/*
 * Request for the commodity list, shaped by three flags and a list of yards.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityListRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetCommodityListRequest()
            : base()
        {
            // Every flag starts false and YardList starts empty, so an unchanged request has each
            // flag off and names no yards.
            ShowParentItemsOnly = false;
            YardList = new List<YardListInformation>();
            InventoryFilterOn = false;
            IncludeDisabled = false;
        }

        [DataMember(IsRequired = true)]
        public bool InventoryFilterOn { get; set; }

        [DataMember(IsRequired = true)]
        public bool ShowParentItemsOnly { get; set; }

        /// <summary>
        /// Holds full YardListInformation items, whereas GetCommodityQuickListRequest names its
        /// yards by bare Guid.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<YardListInformation> YardList { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeDisabled { get; set; }
   }
}
