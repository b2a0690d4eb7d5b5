/*
 * Identifies the customer to delete and carries a PseudoDelete flag, which is false by default. It
 * derives from SessionUpdateRequest rather than BaseRequest.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteCustomerRequest : SessionUpdateRequest
    {
        public DeleteCustomerRequest()
            : base()
        {
            Id = Guid.Empty;
            PseudoDelete = false;
            // This runs after base(), so 14 is the SessionItemType a new delete request carries.
            SessionItemType = 14;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Boolean PseudoDelete { get; set; }
    }
}
