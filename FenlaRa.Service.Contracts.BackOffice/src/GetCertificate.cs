/*
 * Fetches one certificate by Guid. The request Id stays Guid.Empty until set, and the response
 * starts with an empty CertificateInformation rather than null.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class GetCertificateRequest : BaseRequest
	{
		public GetCertificateRequest()
		{
			Id = Guid.Empty;
		}
		
		[DataMember(IsRequired = true)]
        public Guid Id { get; set; }
	}
	
	[DataContract]
	public class GetCertificateResponse : BaseResponse
	{
		public GetCertificateResponse()
		{
		    Certificate = new CertificateInformation();
		}
		
		[DataMember(IsRequired = true)]
		public CertificateInformation Certificate { get; set; }
	}
}
