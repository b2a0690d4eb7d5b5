/*
 * Sends a special price list header and its value rows to be saved together. This matches the
 * shape GetPriceListItemResponse returns, without the customer list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SavePriceListItemRequest : BaseRequest
    {        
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

        public SavePriceListItemRequest()
        {
            // Both members start non-null, so a caller can add rows to PriceListValue right away.
            this.PriceList = new SpecialPriceListInformation();
            this.PriceListValue = new List<SpecialPriceListValueInformation>();
        }
    }

}
