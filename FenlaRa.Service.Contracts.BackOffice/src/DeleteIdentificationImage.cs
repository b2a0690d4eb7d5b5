/*
 * Request and response pair for deleting a customer's identification image. The request carries
 * only the customer id, and the response has no members of its own.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class DeleteIdentificationImageRequest : BaseRequest {
		public DeleteIdentificationImageRequest() {
            CustomerId = Guid.Empty;
		}

        [DataMemberAttribute(IsRequired = true)]
        public Guid CustomerId { get; set; }
	}

	public class DeleteIdentificationImageResponse : BaseResponse {
		public DeleteIdentificationImageResponse() {
            
		}
	}

}
