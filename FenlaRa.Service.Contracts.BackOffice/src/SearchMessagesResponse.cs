/*
 * Returns matching messages as MessageListInformation rows, the same type GetMessageListResponse
 * returns. Messages starts as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchMessagesResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<MessageListInformation> Messages
        {
            get;
            set;
        }

        public SearchMessagesResponse()
        {
            this.Messages = new List<MessageListInformation>();
        }
    }
}
