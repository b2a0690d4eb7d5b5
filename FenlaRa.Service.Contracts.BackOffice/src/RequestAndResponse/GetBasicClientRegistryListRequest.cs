/*
 * Carries a name filter for the basic client registry list. Unlike most members here, SearchName
 * is optional on the wire, since it lacks IsRequired.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetBasicClientRegistryListRequest : BaseRequest
	{
		public GetBasicClientRegistryListRequest()
		{
			SearchName = string.Empty;
		}

		[DataMember]
		public string SearchName { get; set; }
	}
}
