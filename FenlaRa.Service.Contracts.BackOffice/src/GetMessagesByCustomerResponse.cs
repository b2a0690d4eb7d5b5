/*
 * Returns messages as MessageInActionInformation entries, a different row type from the list and
 * search responses. The list starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMessagesByCustomerResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<MessageInActionInformation> Messages
        {
            get;
            set;
        }

        public GetMessagesByCustomerResponse()
        {
            this.Messages = new List<MessageInActionInformation>();
        }
    }
}
