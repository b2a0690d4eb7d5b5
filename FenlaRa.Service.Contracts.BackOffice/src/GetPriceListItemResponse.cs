/*
 * Returns one special price list: its header, its value rows and a list of customers. The header
 * and row types are the same ones SavePriceListItemRequest sends.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPriceListItemResponse : BaseResponse
    {
       
        [DataMember( IsRequired = true )]
        public List<CustomerListInformation> CustomerInfo
        {
            get;
            set;
        }

        [DataMember( IsRequired = true )]
        public SpecialPriceListInformation PriceList
        {
            get;
            set;
        }

        [DataMember( IsRequired = true )]
        public List<SpecialPriceListValueInformation> PriceListValue
        {
            get;
            set;
        }

        public GetPriceListItemResponse()
        {
            // All three members start as empty objects or lists, so a response with no matching
            // data still holds non-null values.
            this.PriceList = new SpecialPriceListInformation();
            this.PriceListValue = new List<SpecialPriceListValueInformation>();
            this.CustomerInfo = new List<CustomerListInformation>();
        }
       
    }
}
