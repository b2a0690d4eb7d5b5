/*
 * Request and response for fetching receipt reprint data for one ticket. The response returns a
 * list of ReceiptReprintInformation, so one ticket id can yield several entries or none.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;



namespace FenlaRa.Service.Contracts.BackOffice {
    public class GetReceiptDataRequest : BaseRequest 
    {
      public GetReceiptDataRequest() {
            TicketId = Guid.Empty;
        }


        [DataMemberAttribute(IsRequired = true)]
        public Guid TicketId { get; set; }
 	}

	public class GetReceiptDataResponse : BaseResponse 
    {

		public GetReceiptDataResponse() {
            ReceiptReprintDataList = new List<ReceiptReprintInformation>();
		}
        
        [DataMemberAttribute(IsRequired=true)]
        public List<ReceiptReprintInformation> ReceiptReprintDataList { get; set; }
	}

}
