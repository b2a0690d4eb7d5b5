/*
 * Extends the generic ticket-head collection reply with accounts-payable line items and a
 * ticket-head collection of its own.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class BatchCheckTicketApprovalReportResponse
        : GetCollectionResponse<TicketHeadInformation>
    {
        public BatchCheckTicketApprovalReportResponse()
            : base()
        {
            // Declared as ICollection but filled with a List, so any ICollection can be assigned
            // later.
            AccountPayableLineItemCollection = new List<AccountPayableLineItemInformation>();
        }

        [DataMember(IsRequired = true)]
        public ICollection<AccountPayableLineItemInformation> AccountPayableLineItemCollection { get; set; }

		/// <summary>
		/// Not required and not set by the constructor, so it stays null until it is assigned.
		/// </summary>
		[DataMember]
        public ICollection<TicketHeadInformation> TicketHeadCollection { get; set; }
    }
}
