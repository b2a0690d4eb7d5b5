/*
 * Carries the Id of the price list to load, in the same shape as DeletePriceListRequest. The Id
 * starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPriceListItemRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public Guid  Id
        {
            get;
            set;
        }

        public GetPriceListItemRequest()
        {
            this.Id = Guid.Empty;            
        }
    }
}
