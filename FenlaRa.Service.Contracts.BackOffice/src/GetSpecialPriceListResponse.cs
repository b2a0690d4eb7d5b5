/*
 * Returns special price list headers as SpecialPriceListInformation entries, the header type the
 * item get and save calls also use. The list starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSpecialPriceListResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<SpecialPriceListInformation> PriceList
        {
            get;
            set;
        }
       
        public GetSpecialPriceListResponse()
        {
            this.PriceList = new List<SpecialPriceListInformation>();
        }
    }
}
