/*
 * Fetches one certificate type by Guid. The request Id stays Guid.Empty until set, and the
 * response starts with an empty CertificateTypeInformation, so it is not null on a new object.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class GetCertificateTypeRequest : BaseRequest
	{
		public GetCertificateTypeRequest()
		{
			Id = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }
	}

	[DataContract]
	public class GetCertificateTypeResponse : BaseResponse
	{
		public GetCertificateTypeResponse()
		{
			CertificateType = new CertificateTypeInformation();
		}

		[DataMember(IsRequired = true)]
		public CertificateTypeInformation CertificateType { get; set; }
	}
}
