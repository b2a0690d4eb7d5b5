/*
 * Asks for the customers attached to one freight rate, named by FreightRateId, which defaults to
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetFreightRateCustomerListRequest : BaseRequest
	{
		public GetFreightRateCustomerListRequest()
		{
			FreightRateId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid FreightRateId { get; set; }
	}
}
