/*
 * Request for a contract search by free text within a list of yards, with a PackListFilter flag.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSearchContractsRequest : BaseRequest
    {
        public GetSearchContractsRequest()
        {
            // Search text starts empty rather than null, the yard list starts empty, and the flag
            // starts off.
            SearchText = string.Empty;
            Yards = new List<Guid>();
            PackListFilter = false;
        }
        [DataMember(IsRequired = true)]
        public bool PackListFilter { get; set; }
        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }
        [DataMember(IsRequired = true)]
        public List<System.Guid> Yards { get; set; }
    }
}
