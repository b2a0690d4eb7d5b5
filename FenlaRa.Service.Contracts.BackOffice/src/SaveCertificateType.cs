/*
 * Saves one certificate type from a CertificateTypeInformation that starts empty. The response
 * declares nothing beyond what it inherits from BaseResponse.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class SaveCertificateTypeRequest : BaseRequest
	{
		public SaveCertificateTypeRequest()
		{
			CertificateType = new CertificateTypeInformation();
		}
		
		[DataMember(IsRequired = true)]
		public CertificateTypeInformation CertificateType { get; set; }
	}
	
	[DataContract]
	public class SaveCertificateTypeResponse : BaseResponse
	{
	}
}
