/*
 * Saves one certificate. The request starts with an empty CertificateInformation, and the response
 * adds nothing, so any result travels only in the members BaseResponse defines.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class SaveCertificateRequest : BaseRequest
	{
		public SaveCertificateRequest()
		{
			Certificate = new CertificateInformation();
		}
		
		[DataMember(IsRequired = true)]
		public CertificateInformation Certificate { get; set; }
	}
	
	[DataContract]
	public class SaveCertificateResponse : BaseResponse
	{
		
	}
}
