/*
 * Returns a list of System.IO.FileInfo objects describing files; the list starts empty, so it is
 * never null when constructed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetRulesFilesResponse : BaseResponse
    {
        public GetRulesFilesResponse()
        {
            Files = new List<System.IO.FileInfo>();
        }

        [DataMember(IsRequired = true)]
        public List<System.IO.FileInfo> Files { get; set; }
    }
}
