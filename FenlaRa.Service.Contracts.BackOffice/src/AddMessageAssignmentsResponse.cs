/*
 * Returns the assignments an add call created in NewMessageAssignments. The list starts empty, so
 * a response with no additions still holds a list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class AddMessageAssignmentsResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<MessageAssignmentInformation> NewMessageAssignments { get; set; }

        public AddMessageAssignmentsResponse()
        {
            this.NewMessageAssignments = new List<MessageAssignmentInformation>();
        }
    }
}
