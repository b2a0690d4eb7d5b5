/*
 * Request for dispatch emails filtered by a required list of yard ids. The list starts empty, so
 * ids can be appended directly.
 */
using System.Collections.Generic;
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetDispatchEmailListRequest : RequestAndResponse.BaseRequest
    {
        public GetDispatchEmailListRequest()
        {
            this.YardIds = new List<System.Guid>();
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<System.Guid> YardIds { get; set; }
    }
}
