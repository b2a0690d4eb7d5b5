/*
 * Returns a list of YardListInformation for a freight rate. The list is created empty, so an
 * unfilled reply carries an empty collection rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetFreightRateYardListResponse : BaseResponse
	{
		public GetFreightRateYardListResponse()
		{
			YardListInformationList = new List<YardListInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<YardListInformation> YardListInformationList { get; set; }
	}
}
