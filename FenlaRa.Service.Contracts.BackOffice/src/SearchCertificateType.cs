/*
 * Searches certificate types by text, with an IncludeInactive flag that starts false. Matches come
 * back in Types as CertificateTypeListInformation entries, the same shape the type list and
 * by-Guid calls return.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class SearchCertificateTypeRequest : BaseRequest
	{
		public SearchCertificateTypeRequest()
		{
			SearchText = string.Empty;
			IncludeInactive = false;
		}
		
		[DataMember(IsRequired = true)]
		public string SearchText { get; set; }
		
		[DataMember(IsRequired = true)]
		public bool IncludeInactive { get; set; }
	}
	[DataContract]
	public class SearchCertificateTypeResponse : BaseResponse
	{
		public SearchCertificateTypeResponse()
		{
			Types = new List<CertificateTypeListInformation>();
		}
		
		[DataMember(IsRequired = true)]
		public List<CertificateTypeListInformation> Types { get; set; }
	}
}
