/*
 * Request contract wrapping one transfer sent item, which the constructor creates empty so callers
 * can set its fields directly.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveTransferSentItemRequest : BaseRequest
    {
        public SaveTransferSentItemRequest()
        {
            TransferSentItemInformation = new TransferSentItemInformation();
        }

        /// <summary>
        /// Required: an incoming message without this element fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public TransferSentItemInformation TransferSentItemInformation { get; set; }
    }
}
