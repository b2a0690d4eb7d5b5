/*
 * Request for contracts matched by a document number, with a ContractNumberFilter choosing the
 * kind of match, plus yard limits and flags for finished and voided contracts.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetContractsByDocumentNumberRequest : BaseRequest
    {
        public GetContractsByDocumentNumberRequest()
        {
            // Starts at ContractNumberFilter.None with an empty DocumentNumber and an empty yard
            // list; both include flags start off.
            ContractNumberFilterType = ContractNumberFilter.None;
            DocumentNumber = string.Empty;
            Yards = new List<Guid>();
            IncludeFinished = false;
            IncludeVoided = false;
        }
        [DataMember(IsRequired = true)]
        public ContractNumberFilter ContractNumberFilterType { get; set; }
        [DataMember(IsRequired = true)]
        public string DocumentNumber { get; set; }
        [DataMember(IsRequired = true)]
        public bool IncludeFinished { get; set; }
        [DataMember(IsRequired = true)]
        public bool IncludeVoided { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> Yards { get; set; }
    }
}
