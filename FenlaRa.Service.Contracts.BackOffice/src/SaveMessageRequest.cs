/*
 * Sends one message to save as MessageInformation, the same type GetMessageResponse returns. It
 * starts as an empty object.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveMessageRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public MessageInformation MessageItem { get; set; }

        public SaveMessageRequest()
        {
            this.MessageItem = new MessageInformation();
        }
    }
}
