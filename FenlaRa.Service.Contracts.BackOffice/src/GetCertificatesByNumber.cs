/*
 * Looks up certificates by number, with a customer Guid, an ApplicationOnly flag and a GetImages
 * flag. The response returns full CertificateInformation entries, plus SigImage, ThumbImage and
 * FaceImage held once on the response rather than per certificate. Request members start empty,
 * Guid.Empty or false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class GetCertificatesByNumberRequest : BaseRequest
	{
		public GetCertificatesByNumberRequest()
		{
			Number = string.Empty;
			CustomerId = Guid.Empty;
			ApplicationOnly = false;
			GetImages = false;
		    // Null until set; the request carries it next to GetImages, as the certificate image
		    // request does.
		    JpeggerDbInfo = null;
		}
		
        [DataMember(IsRequired = true)]
        public string Number { get; set; }

        [DataMember(IsRequired = true)]
		public Guid CustomerId { get; set; }
        
        [DataMember(IsRequired = true)]
		public bool ApplicationOnly { get; set; }

        [DataMember(IsRequired = true)]
		public bool GetImages { get; set; }

        [DataMember(IsRequired = true)]
        public JpeggerDatabaseInformation JpeggerDbInfo { get; set; }
        
	}
	
	[DataContract]
	public class GetCertificatesByNumberResponse : BaseResponse
	{
		public GetCertificatesByNumberResponse()
		{
			Certificates = new List<CertificateInformation>();

		    // The three image arrays start null, so a response left without image data carries
		    // null for each.
		    SigImage = null;
            ThumbImage = null;
            FaceImage = null;
		}
		
		[DataMember(IsRequired = true)]
		public List<CertificateInformation> Certificates { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] SigImage { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] ThumbImage { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] FaceImage { get; set; }
	}
}
