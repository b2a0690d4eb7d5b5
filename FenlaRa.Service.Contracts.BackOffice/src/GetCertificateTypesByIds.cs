/*
 * Fetches several certificate types at once from a list of Guids. The response uses the same
 * CertificateTypeListInformation shape as the plain list call, and both lists start empty, not
 * null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class GetCertificateTypesByIdsRequest : BaseRequest
	{
		public GetCertificateTypesByIdsRequest()
		{
			Ids = new List<Guid>();
		}
		
		[DataMember(IsRequired = true)]
		public List<Guid> Ids { get; set; }
	}
	
	[DataContract]
	public class GetCertificateTypesByIdsResponse : BaseResponse
	{
		public GetCertificateTypesByIdsResponse()
		{
			CertificateTypes = new List<CertificateTypeListInformation>();
		}
		
		[DataMember(IsRequired = true)]
		public List<CertificateTypeListInformation> CertificateTypes { get; set; }
	}
}
