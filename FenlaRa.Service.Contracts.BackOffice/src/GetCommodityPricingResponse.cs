/*
 * Returns a commodity's ticket pricing along with two flags: whether a vehicle identification
 * number is needed and whether image verification is needed.
 */
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCommodityPricingResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public CommodityTicketPricingInformation CommodityTicketPricing
        {
            get;
            set;
        }
       
        [DataMember( IsRequired = true )]
        public bool NeedsVehicleIdentificationNumber 
        {
            get;
            set;
        }
        
        [DataMember( IsRequired = true )]
        public bool NeedsImageVerification
        {
            get;
            set;
        }

        public GetCommodityPricingResponse()
        {
            // The pricing starts as an empty object rather than null, and both flags start false,
            // so an unfilled response reads as needing neither.
            this.CommodityTicketPricing = new CommodityTicketPricingInformation();
            this.NeedsVehicleIdentificationNumber = false;
            this.NeedsImageVerification = false;

        }
    }
}
