/*
 * Names a message and the assignments to remove from it, in the same shape as the add request.
 * MessageId starts as Guid.Empty and the list starts empty, so items can be appended without a
 * null check.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteMessageAssignmentsRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public Guid MessageId { get; set; }

        [DataMember( IsRequired = true )]
        public List<MessageAssignmentInformation> MessageAssignments { get; set; }

        public DeleteMessageAssignmentsRequest()
        {
            this.MessageId = Guid.Empty;
            this.MessageAssignments = new List<MessageAssignmentInformation>();
        }
    }
}
