/*
 * Asks for the inventory items of one yard, whose id starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetInventoryByYardRequest : BaseRequest
    {
        public GetInventoryByYardRequest()
        {
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
