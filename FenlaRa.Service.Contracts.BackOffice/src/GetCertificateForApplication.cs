/*
 * Looks up a certificate by application Guid and certificate number. Unlike the plain lookup, the
 * response carries a CertificateListInformation.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class GetCertificateForApplicationRequest : BaseRequest
	{
		public GetCertificateForApplicationRequest()
		{
			ApplicationId = Guid.Empty;
			CertificateNumber = string.Empty;
		}
		
		[DataMember(IsRequired = true)]
		public Guid ApplicationId { get; set; }
		
		[DataMember(IsRequired = true)]
		public string CertificateNumber { get; set; }
	}
	
	[DataContract]
	public class GetCertificateForApplicationResponse : BaseResponse
	{
		public GetCertificateForApplicationResponse()
		{
		    // A response built in code holds no certificate until a handler assigns one, so
		    // readers must check for null.
		    Certificate = null;
		}
		
		[DataMember(IsRequired = true)]
		public CertificateListInformation Certificate { get; set; }
	}
}
