/*
 * Names the freight rate to copy by FreightRateId, which stays Guid.Empty until the caller sets
 * it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class CopyFreightRateRequest : BaseRequest
	{
		public CopyFreightRateRequest()
		{
			FreightRateId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid FreightRateId { get; set; }
	}
}
