/*
 * Request filtering packs by a YardId and a PackStatus value; only YardId gets a constructor
 * default, so PackStatus holds its type's default until set.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetPackListRequest : BaseRequest
    {
        public GetPackListRequest()
        {
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public PackStatus PackStatus { get; set; }
    }
}
