/*
 * Request/response pair for cloning a parent inventory item into a yard. The request carries the
 * two ids, and the response carries only BaseResponse's members.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CloneParentInventoryRequest : BaseRequest
    {
        public CloneParentInventoryRequest()
            : base()
        {
            // Both ids start as Guid.Empty. IsRequired makes DataContractSerializer reject a
            // message that omits either member, but an explicit empty Guid still passes.
            InventoryId = Guid.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    [DataContract]
    public class CloneParentInventoryResponse : BaseResponse
    {
        public CloneParentInventoryResponse()
            : base()
        {
        }
    }
}
