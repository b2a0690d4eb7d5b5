/*
 * Wraps one EmailListInformation to add. The constructor supplies an empty instance, so senders
 * can fill in its fields without a null check.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class AddEmailListInformationRequest : BaseRequest
	{
		public AddEmailListInformationRequest()
		{
			EmailListInformation = new EmailListInformation();
		}

		[DataMember(IsRequired = true)]
		public EmailListInformation EmailListInformation { get; set; }
	}
}
