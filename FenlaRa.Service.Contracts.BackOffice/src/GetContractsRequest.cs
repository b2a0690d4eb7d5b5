/*
 * Request for contracts across a list of yards, with flags for including finished and voided
 * contracts and a WithPackList flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetContractsRequest : BaseRequest
    {
        public GetContractsRequest()
        {
            // All three flags start off, and the yard list starts empty rather than null.
            YardIds = new List<Guid>();
            WithPackList = false;
            IncludeFinished = false;
            IncludeVoided = false;
        }
        [DataMember(IsRequired = true)]
        public bool IncludeFinished { get; set; }
        [DataMember(IsRequired = true)]
        public bool IncludeVoided { get; set; }
        [DataMember(IsRequired = true)]
        public bool WithPackList { get; set; }
        [DataMember(IsRequired = true)]
        public List<System.Guid> YardIds { get; set; }
    }
}
