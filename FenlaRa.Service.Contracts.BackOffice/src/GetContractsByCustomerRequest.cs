/*
 * Request for the contracts of one customer, limited to a list of yards, with flags for whether
 * finished and voided contracts come back as well.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetContractsByCustomerRequest : BaseRequest
    {
        public GetContractsByCustomerRequest()
        {
            // Defaults give a request with no customer chosen, no yards, and both include flags
            // off.
            CustomerId = Guid.Empty;
            IncludeFinished = false;
            IncludeVoided = false;
            Yards = new List<Guid>();
        }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public bool IncludeFinished { get; set; }
        [DataMember(IsRequired = true)]
        public bool IncludeVoided { get; set; }
        [DataMember(IsRequired = true)]
        public List<System.Guid> Yards { get; set; }
    }
}
