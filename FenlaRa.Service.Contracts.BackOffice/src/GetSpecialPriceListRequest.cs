/*
 * Asks for special price lists, optionally for one yard. YardId is nullable and defaults to null,
 * which is a separate value from Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSpecialPriceListRequest : BaseRequest
    {

        [DataMember( IsRequired = true )]
        public Guid? YardId
        {
            get;
            set;
        }

        public GetSpecialPriceListRequest()
        {
            this.YardId = null;
        }
    }
}
