/*
 * Request and response for checking a customer's identification image. The request carries the
 * customer id, and the response reports with two flags whether an image exists and whether it has
 * expired.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class VerifyIdentificationImageRequest : BaseRequest {
		public VerifyIdentificationImageRequest() {
            CustomerId = Guid.Empty;
		}

        [DataMemberAttribute(IsRequired = true)]
        public Guid CustomerId { get; set; }
	}

	public class VerifyIdentificationImageResponse : BaseResponse {
		public VerifyIdentificationImageResponse() {
            
            Exists = false;
            // Both flags start false, so a response built in code reads as no image and not
            // expired until they are set.
            Expired = false;
		}

        [DataMemberAttribute(IsRequired = true)]
        public Boolean Exists { get; set; }

        [DataMemberAttribute(IsRequired = true)]
        public Boolean Expired { get; set; }
	}

}
