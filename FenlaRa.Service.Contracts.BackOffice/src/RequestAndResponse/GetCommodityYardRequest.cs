/*
 * Asks for the yard data of one commodity, named by CommodityId, which defaults to Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetCommodityYardRequest : BaseRequest
	{
		public GetCommodityYardRequest()
		{
			CommodityId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid CommodityId { get; set; }
	}
}
