/*
 * Response message returning a list of PriceListInformation together with a commodity name, a
 * decimal MaxPriceInLb and a HasMaxPrice flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPricingListResponse : BaseResponse
    {
        public GetPricingListResponse() :
            base()
        {
            PriceList = new List<PriceListInformation>();
            // The constructor starts the name as String.Empty, the list empty and MaxPriceInLb at
            // 0.
            CommodityName = String.Empty;
            MaxPriceInLb = 0M;
        }

        [DataMember(IsRequired = true)]
        public string CommodityName { get; set; }

        [DataMember(IsRequired = true)]
        public List<PriceListInformation> PriceList { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal MaxPriceInLb { get; set; }

        /// <summary>
        /// The only member here not marked required, and not set in the constructor, so it starts
        /// false.
        /// </summary>
        [DataMember()]
        public Boolean HasMaxPrice { get; set; }
    }
}
