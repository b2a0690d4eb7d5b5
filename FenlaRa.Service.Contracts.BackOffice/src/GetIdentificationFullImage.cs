/*
 * Request and response for fetching a customer's full identification image by customer id, along
 * with an expiry flag.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class GetIdentificationFullImageRequest : BaseRequest {
		public GetIdentificationFullImageRequest() {
            CustomerId = Guid.Empty;
		}

        [DataMemberAttribute(IsRequired = true)]
        public Guid CustomerId { get; set; }
	}

	public class GetIdentificationFullImageResponse : BaseResponse {
		
		public GetIdentificationFullImageResponse() 
        {
            ImageInformation = new IdentificationImageInformation();
            // ExpiredIdentification starts false and ImageInformation starts as a fresh object. A
            // response built in code therefore reads as not expired with no image until both are
            // set.
            ExpiredIdentification = false;
		}

        [DataMemberAttribute(IsRequired = true)]
        public Boolean ExpiredIdentification { get; set; }

        [DataMemberAttribute(IsRequired = true)]
        public IdentificationImageInformation ImageInformation { get; set; }
        
	}

}
