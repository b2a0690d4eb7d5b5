/*
 * Asks to delete the orphans of one yard, named by YardId, which defaults to Guid.Empty. The
 * response adds nothing beyond BaseResponse, so a caller learns the outcome only from its
 * inherited members.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
#region references
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
#endregion

    public class DeleteYardOrphansRequest : BaseRequest
    {
        public DeleteYardOrphansRequest() { YardId = Guid.Empty; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class DeleteYardOrphansResponse : BaseResponse
    {
    }
}
