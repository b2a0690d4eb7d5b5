/*
 * Asks for closed tickets filtered by account ids, yard ids, a StartDate to EndDate window and an
 * optional CurrencyId. It extends SessionUpdateRequest, and its response extends
 * SessionUpdateResponse. Both id lists start empty and CurrencyId starts null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetClosedTicketsByAccountTypeRequest : SessionUpdateRequest
	{
		public GetClosedTicketsByAccountTypeRequest()
		{
			AccountIdList = new List<Guid>();
			YardIdList = new List<Guid>();
			// Both dates come from DateHelper.Now() at construction, so a caller must set them to
			// get any other window.
			StartDate = DateHelper.Now();
			EndDate = DateHelper.Now();
			CurrencyId = null;
			SessionItemType = (int)BackOffice.SessionItemType.Empty;
			IsServiceSideValidator = true;
		}

		[DataMember(IsRequired = true)]
		public List<Guid> AccountIdList { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime StartDate { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime EndDate { get; set; }

		[DataMember(IsRequired = true)]
		public List<Guid> YardIdList { get; set; }

		[DataMember(IsRequired = true)]
		public Guid? CurrencyId { get; set; }
	}
}
