/*
 * Returns the EmailListInformation entries for the requested ids. The constructor creates an empty
 * list, so this required member is never null, even when a response is sent unfilled.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetEmailListInformationListByIdsResponse : BaseResponse
	{
		public GetEmailListInformationListByIdsResponse()
		{
			EmailListInformationList = new List<EmailListInformation>();
		}
		
		[DataMember(IsRequired = true)]
		public List<EmailListInformation> EmailListInformationList { get; set; }
	}
}
