/*
 * Asks for the yards attached to one freight rate, named by FreightRateId, which defaults to
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetFreightRateYardListRequest : BaseRequest
	{
		public GetFreightRateYardListRequest()
		{
			FreightRateId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid FreightRateId { get; set; }
	}
}
