/*
 * Returns a ticket with its receipt numbers and its lock details: an ItemLockEnum value plus the
 * TicketLockedBy and TicketLockedWorkstation strings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketWithReceiptsResponse : BaseResponse
    {
        public GetTicketWithReceiptsResponse()
        {
            // The reference members start as an empty object, an empty list and empty strings, so
            // none of them is null on a new response.
            Ticket = new TicketInformation();
            ReceiptNumbers = new List<string>();
            TicketLockedBy = string.Empty;
            TicketLockedWorkstation = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public TicketInformation Ticket { get; set; }

        [DataMember(IsRequired = true)]
        public List<string> ReceiptNumbers { get; set; }

        /// <summary>
        /// Not set in the constructor, so it holds the enum's zero value until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ItemLockEnum ItemLockEnum { get; set; }

        [DataMember(IsRequired = true)]
        public string TicketLockedBy { get; set; }

        [DataMember(IsRequired = true)]
        public string TicketLockedWorkstation { get; set; }
    }
}
