/*
 * Returns one message together with its assignments as display rows.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMessageResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<MessageAssignmentDisplayInformation> MessageAssignments
        {
            get;
            set;
        }

        [DataMember( IsRequired = true )]
        public MessageInformation MessageItem { get; set; }

        public GetMessageResponse()
        {
            // Both members start as empty objects rather than null, so a reader can walk
            // MessageAssignments or read MessageItem fields on an unfilled response without a null
            // check.
            this.MessageItem = new MessageInformation();
            this.MessageAssignments = new List<MessageAssignmentDisplayInformation>();
        }
    }
}
