/*
 * Carries one TicketItemLogInformation for the service to record. The constructor fills in an
 * empty instance, so this required member is never null when sent.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class CreateTicketItemLogRequest : BaseRequest
	{
		public CreateTicketItemLogRequest()
		{
			TicketItemLogInformation = new TicketItemLogInformation();
		}

		[DataMember(IsRequired = true)]
		public TicketItemLogInformation TicketItemLogInformation { get; set; }
	}
}
