using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to return yard information by given id list.
    /// </summary>
    public class GetYardsByIdListRequest : BaseRequest
    {
        public GetYardsByIdListRequest()
        {
            // Starts empty so a locally built request sends an empty id list rather than null.
            YardIdList = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> YardIdList { get; set; }
    }
}
