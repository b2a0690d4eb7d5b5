/*
 * Returns tickets as TicketVehicleIdentificationNumberInformation items.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class GetTicketsByVehicleIdentificationNumberSearchResponse : BaseResponse
	{
	    public GetTicketsByVehicleIdentificationNumberSearchResponse()
            : base()
	    {
	        // Initialized empty, so a reply that is never filled still carries a list instead of
	        // null.
	        this.Tickets = new List<TicketVehicleIdentificationNumberInformation>();
	    }

		[DataMember(IsRequired = true)]
        public List<TicketVehicleIdentificationNumberInformation> Tickets { get; set; }
	}
}
