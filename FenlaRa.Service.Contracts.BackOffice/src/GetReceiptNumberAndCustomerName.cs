/*
 * Combines two lookups in one round trip. The request nests a GetNextNumberRequest beside a
 * customer id, and the response nests the matching GetNextNumberResponse and a
 * GetCustomerListInformationResponse. The constructors create each nested object, so a new request
 * or response starts with non-null members.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class GetReceiptNumberAndCustomerNameRequest : BaseRequest 
    {
		public GetReceiptNumberAndCustomerNameRequest() {

            // The nested request must be filled in just as a standalone GetNextNumberRequest would
            // be.
            NextNumberRequest = new GetNextNumberRequest();
            CustomerId = Guid.Empty;
		}

        [DataMemberAttribute(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMemberAttribute(IsRequired=true)]
        public GetNextNumberRequest NextNumberRequest { get; set; }
	}

	public class GetReceiptNumberAndCustomerNameResponse : BaseResponse 
    {
		public GetReceiptNumberAndCustomerNameResponse() 
        {
            NextNumberResponse = new GetNextNumberResponse();
            CustomerListResponse = new GetCustomerListInformationResponse();
		}

        [DataMemberAttribute(IsRequired = true)]
        public GetCustomerListInformationResponse CustomerListResponse { get; set; }

        [DataMemberAttribute(IsRequired = true)]
        public GetNextNumberResponse NextNumberResponse { get; set; }

	}

}
