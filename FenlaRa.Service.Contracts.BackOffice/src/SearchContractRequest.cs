/*
 * Request for a contract search by free text within a list of yards, with flags for finished and
 * voided contracts.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchContractRequest : BaseRequest
    {
        public SearchContractRequest()
        {
            // Search text starts empty rather than null, the yard list starts empty, and both
            // include flags start off.
            SearchText = string.Empty;
            Yards = new List<Guid>();
            IncludeFinished = false;
            IncludeVoided = false;
        }
        [DataMember(IsRequired = true)]
        public bool IncludeFinished { get; set; }
        [DataMember(IsRequired = true)]
        public bool IncludeVoided { get; set; }
        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }
        [DataMember(IsRequired = true)]
        public List<System.Guid> Yards { get; set; }
    }
}
