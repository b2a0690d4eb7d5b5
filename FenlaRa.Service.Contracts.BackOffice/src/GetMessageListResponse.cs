/*
 * Returns messages as MessageListInformation rows, the same row type SearchMessagesResponse uses.
 * Messages starts empty, so it is not null unless reassigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMessageListResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<MessageListInformation> Messages
        {
            get;
            set;
        }

        public GetMessageListResponse()
        {
            this.Messages = new List<MessageListInformation>();
        }
    }
}
