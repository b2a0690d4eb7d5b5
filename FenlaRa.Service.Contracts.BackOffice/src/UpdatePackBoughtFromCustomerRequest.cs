/*
 * Request pairing one customer id with a list of pack ids. The constructor sets the id to
 * Guid.Empty and starts the list empty, so neither is null on a request built in code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UpdatePackBoughtFromCustomerRequest : BaseRequest
    {
        public UpdatePackBoughtFromCustomerRequest()
        {
            CustomerId = Guid.Empty;
            PackIdList = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> PackIdList { get; set; }
    }
}
