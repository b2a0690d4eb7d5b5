/*
 * Lists certificate types. The request's IncludeInactive flag starts false, and the response
 * returns CertificateTypeListInformation entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class GetCertificateTypesRequest : BaseRequest
	{
		public GetCertificateTypesRequest()
		{
			IncludeInactive = false;
		}

		[DataMember(IsRequired = true)]
		public bool IncludeInactive { get; set; }
	}

	[DataContract]
	public class GetCertificateTypesResponse : BaseResponse
	{
		public GetCertificateTypesResponse()
		{
			// The list is empty, not null, when no types are added.
			CertificateTypes = new List<CertificateTypeListInformation>();
		}

		[DataMember(IsRequired = true)]
		public List<CertificateTypeListInformation> CertificateTypes { get; set; }
	}
}
