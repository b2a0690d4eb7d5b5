/*
 * Saves one certificate image. The request starts with an empty CertificateImageInformation, and
 * the response declares no members beyond BaseResponse.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class SaveCertificateImageRequest : BaseRequest
	{
		public SaveCertificateImageRequest()
		{
			CertificateImage = new CertificateImageInformation();
		}
		
		[DataMember(IsRequired = true)]
		public CertificateImageInformation CertificateImage { get; set; }
	}
	
	[DataContract]
	public class SaveCertificateImageResponse : BaseResponse
	{	
	}
}
