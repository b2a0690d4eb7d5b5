/*
 * Returns CustomerInformation entries for a freight rate. The list starts empty, so an unfilled
 * response still sends the required collection.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetFreightRateCustomerListResponse : BaseResponse
	{
		public GetFreightRateCustomerListResponse()
		{
			CustomerInformationList = new List<CustomerInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<CustomerInformation> CustomerInformationList { get; set; }
	}
}
