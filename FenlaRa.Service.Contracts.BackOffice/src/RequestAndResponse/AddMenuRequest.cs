/*
 * Carries a MenuInformation to add; the constructor creates it empty, so senders never start from
 * null.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class AddMenuRequest : BaseRequest
	{
		public AddMenuRequest()
		{
			MenuInformation = new MenuInformation();
		}

		[DataMember(IsRequired = true)]
		public MenuInformation MenuInformation { get; set; }
	}
}
