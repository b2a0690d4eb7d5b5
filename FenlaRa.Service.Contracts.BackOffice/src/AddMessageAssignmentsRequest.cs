/*
 * Carries a message id and the assignments to attach to that message in one add call. MessageId
 * starts as Guid.Empty and the list starts empty until the caller fills them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class AddMessageAssignmentsRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public Guid MessageId { get; set; }

        [DataMember( IsRequired = true )]
        public List<MessageAssignmentInformation> MessageAssignments { get; set; }

        public AddMessageAssignmentsRequest()
        {
            this.MessageId = Guid.Empty;
            this.MessageAssignments = new List<MessageAssignmentInformation>();
        }
    }
}
