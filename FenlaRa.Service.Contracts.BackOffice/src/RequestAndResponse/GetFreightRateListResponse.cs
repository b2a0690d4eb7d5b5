/*
 * Returns FreightRateInformation entries for a freight rate search. The list starts empty, so this
 * required member is never sent as null when the response is unfilled.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetFreightRateListResponse : BaseResponse
	{
		public GetFreightRateListResponse()
		{
			FreightRateInformationList = new List<FreightRateInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<FreightRateInformation> FreightRateInformationList { get; set; }
	}
}
