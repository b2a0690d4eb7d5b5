/*
 * Returns the closed tickets as TicketInformation entries, on a SessionUpdateResponse typed on
 * TicketInformation. The list starts empty, so an unfilled reply sends no tickets rather than
 * null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetClosedTicketsByAccountTypeResponse : SessionUpdateResponse<TicketInformation>
	{
		public GetClosedTicketsByAccountTypeResponse()
		{
			TicketInformationList = new List<TicketInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<TicketInformation> TicketInformationList { get; set; }
	}
}
