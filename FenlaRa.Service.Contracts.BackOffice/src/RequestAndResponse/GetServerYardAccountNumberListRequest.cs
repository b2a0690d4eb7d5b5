/*
 * Asks for the account numbers tied to one server registry entry, named by ServerRegistryId, which
 * defaults to Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetServerYardAccountNumberListRequest : BaseRequest
	{
		public GetServerYardAccountNumberListRequest()
		{
			ServerRegistryId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid ServerRegistryId { get; set; }
	}
}
