/*
 * Request contract that names one transfer packing list by Id, built on SessionUpdateRequest
 * rather than BaseRequest.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTransferPackingListRequest : SessionUpdateRequest
    {
        public GetTransferPackingListRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
