/*
 * Searches server registry entries by SearchString, which starts empty rather than null and must
 * be present on the wire.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetServerRegistryListRequest : BaseRequest
	{
		public GetServerRegistryListRequest()
		{
			SearchString = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public string SearchString { get; set; }
	}
}
