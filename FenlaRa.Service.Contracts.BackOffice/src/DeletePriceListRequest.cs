/*
 * Carries the Id of the price list to delete. The Id starts as Guid.Empty until the caller assigns
 * it.
 */
using System;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeletePriceListRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public Guid  Id
        {
            get;
            set;
        }

        public DeletePriceListRequest()
        {
            this.Id = Guid.Empty;            
        }
    }
}
