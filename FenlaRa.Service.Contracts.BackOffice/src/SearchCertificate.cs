/*
 * Searches certificates by free text that starts as an empty string. Matches come back as
 * CertificateListInformation entries in a list named Types, which starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class SearchCertificateRequest : BaseRequest
	{
		public SearchCertificateRequest()
		{
			SearchText = string.Empty;
		}
		
		[DataMember(IsRequired = true)]
		public string SearchText { get; set; }
	}
	[DataContract]
	public class SearchCertificateResponse : BaseResponse
	{
		public SearchCertificateResponse()
		{
			Types = new List<CertificateListInformation>();
		}
		
		[DataMember(IsRequired = true)]
		public List<CertificateListInformation> Types { get; set; }
	}
}
