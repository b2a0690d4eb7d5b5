/*
 * Identifies a message by Id, along with a customer id and a flag for removing only the
 * assignment.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteMessageRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public Guid Id { get; set; }

        [DataMember( IsRequired = true )]
        public Guid CustomerId { get; set; }

        [DataMember( IsRequired = true )]
        public bool DeleteAssignmentOnly { get; set; }


        public DeleteMessageRequest()
        {
            this.Id = Guid.Empty;
            this.CustomerId = Guid.Empty;
            // The flag defaults to false, so a request that never sets it does not ask for
            // assignment-only deletion.
            this.DeleteAssignmentOnly = false;
        }
    }
}
