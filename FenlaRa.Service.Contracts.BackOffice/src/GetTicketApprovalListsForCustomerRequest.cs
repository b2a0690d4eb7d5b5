/*
 * Request for a customer's approval lists, with an extra ticket head id and an IncludeInactive
 * flag. Both ids start as Guid.Empty, and only IncludeInactive is marked required for
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetTicketApprovalListsForCustomerRequest : RequestAndResponse.BaseRequest
	{
		public GetTicketApprovalListsForCustomerRequest()
		{
			this.IncludeInactive = false;
			this.CustomerId = Guid.Empty;
			this.TicketHeadId = Guid.Empty;
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public Guid CustomerId { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute()]
		public Guid TicketHeadId { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public bool IncludeInactive { get; set; }
	}
}
