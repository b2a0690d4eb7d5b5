/*
 * Asks for the printers tied to the id in Id, which defaults to Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetClientPrintersRequest : BaseRequest
	{
		public GetClientPrintersRequest()
		{
			Id = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }
	}
}
