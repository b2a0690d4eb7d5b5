/*
 * Request naming a customer and an approval list, used to remove that customer from the list. Both
 * ids start as Guid.Empty, and neither member is marked required.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteCustomerFromApprovalRequest : RequestAndResponse.BaseRequest
    {
        public DeleteCustomerFromApprovalRequest()
        {
            this.CustomerId = Guid.Empty;
            this.ListId = Guid.Empty;
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Guid CustomerId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Guid ListId { get; set; }
    }
}
