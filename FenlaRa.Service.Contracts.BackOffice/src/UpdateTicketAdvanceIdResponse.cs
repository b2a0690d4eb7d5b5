/*
 * A reply that adds no members to BaseResponse.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class UpdateTicketAdvanceIdResponse : BaseResponse
	{
		public UpdateTicketAdvanceIdResponse()
			: base()
		{
		}
	}
}
