/*
 * Asks for the client registry entries under one server, named by ServerId, which defaults to
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetClientRegistryListByServerIdRequest : BaseRequest
	{
		public GetClientRegistryListByServerIdRequest()
		{
			ServerId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid ServerId { get; set; }
	}
}
