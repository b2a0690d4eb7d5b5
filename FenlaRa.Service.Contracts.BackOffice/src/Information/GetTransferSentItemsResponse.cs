/*
 * Response returning the sent items of a transfer. The constructor creates an empty list, so a
 * response with no items carries an empty Items rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class GetTransferSentItemsResponse : BaseResponse
    {
        public GetTransferSentItemsResponse()
        {
            Items = new List<TransferSentItemInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<TransferSentItemInformation> Items { get; set; }
    }
}
