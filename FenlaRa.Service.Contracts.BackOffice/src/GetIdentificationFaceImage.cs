/*
 * Request and response for fetching a customer's identification face image by customer id. The
 * response wraps the image in an IdentificationImageInformation object that the constructor
 * creates, so a new response starts with a non-null image holder.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class GetIdentificationFaceImageRequest : BaseRequest {
		public GetIdentificationFaceImageRequest() {
            CustomerId = Guid.Empty;
		}

        [DataMemberAttribute(IsRequired = true)]
        public Guid CustomerId { get; set; }
	}

	public class GetIdentificationFaceImageResponse : BaseResponse {
		
		public GetIdentificationFaceImageResponse() 
        {
            ImageInformation = new IdentificationImageInformation();
		}

        [DataMemberAttribute(IsRequired = true)]
        public IdentificationImageInformation ImageInformation { get; set; }
	}

}
