/*
 * Request linking one customer to a set of approval lists given by id. The id list starts empty,
 * CustomerId starts as Guid.Empty, and neither member is required.
 */
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class SaveCustomerToTicketApprovalsRequest : RequestAndResponse.BaseRequest
	{
		public SaveCustomerToTicketApprovalsRequest()
		{
			this.CustomerId = System.Guid.Empty;
			this.ApprovalLists = new List<System.Guid>();
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Guid CustomerId { get; set; }

        [System.Runtime.Serialization.DataMemberAttribute()]
		public List<System.Guid> ApprovalLists { get; set; }
	}
}
