/*
 * Asks for basic information about one customer, whose id starts as Guid.Empty until set.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetBasicCustomerInformationRequest : BaseRequest
    {
        public GetBasicCustomerInformationRequest()
        {
            CustomerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
    }
}
