/*
 * Request and response for changing the customer id on identification images from an old id to a
 * new one. Both ids start as Guid.Empty, so the caller must set the old and new id before sending;
 * the response adds no members.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class UpdateIdentificationImageCustomerIdRequest : BaseRequest {
		public UpdateIdentificationImageCustomerIdRequest() {
            OldCustomerId = Guid.Empty;
            NewCustomerId = Guid.Empty;
		}

        [DataMemberAttribute(IsRequired = true)]
        public Guid NewCustomerId { get; set; }

        [DataMemberAttribute(IsRequired = true)]
        public Guid OldCustomerId { get; set; }
	}

	public class UpdateIdentificationImageCustomerIdResponse : BaseResponse {
		public UpdateIdentificationImageCustomerIdResponse() {
            
		}
	}

}
