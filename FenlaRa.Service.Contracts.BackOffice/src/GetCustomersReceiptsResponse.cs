using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Reply to the customer receipt search, returning ReprintTicketListInformation entries in a
    /// list the constructor starts empty, so Receipts is non-null on a fresh response.
    /// </summary>
    public class GetCustomersReceiptsResponse : BaseResponse
    {
        public GetCustomersReceiptsResponse()
        {
            Receipts = new List<ReprintTicketListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReprintTicketListInformation> Receipts { get; set; }
    }
}
