/*
 * Fetches the images for one certificate. The request gives the certificate's Guid and a
 * JpeggerDatabaseInformation. The response returns a CertificateImageInformation plus SigImage,
 * ThumbImage and FaceImage as raw byte arrays.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class GetCertificateImageRequest : BaseRequest
	{
		public GetCertificateImageRequest()
		{
			CertificateId = Guid.Empty;
		}
		
		[DataMember(IsRequired = true)]
		public Guid CertificateId { get; set; }

        [DataMember(IsRequired = true)]
        public JpeggerDatabaseInformation JpeggerDbInfo { get; set; }
	}
	
	[DataContract]
	public class GetCertificateImageResponse : BaseResponse
	{
		public GetCertificateImageResponse()
		{
			// All four image members start null, so a consumer must treat an image that was not
			// filled in as null, not as an empty array.
			CertificateImage = null;
            SigImage = null;
            ThumbImage = null;
            FaceImage = null;
		}
		
		[DataMember(IsRequired = true)]
		public CertificateImageInformation CertificateImage { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] SigImage { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] ThumbImage { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] FaceImage { get; set; }
	
	}
}
