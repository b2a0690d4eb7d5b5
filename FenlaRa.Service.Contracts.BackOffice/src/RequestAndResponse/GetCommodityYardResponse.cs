/*
 * Returns a single YardListInformation for the commodity. The constructor fills in an empty
 * instance, so this required member is never null.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetCommodityYardResponse : BaseResponse
	{
		public GetCommodityYardResponse()
		{
			YardListInformation = new YardListInformation();
		}

		[DataMember(IsRequired = true)]
		public YardListInformation YardListInformation { get; set; }
	}
}
