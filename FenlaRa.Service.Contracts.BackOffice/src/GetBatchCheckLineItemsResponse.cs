/*
 * Response returning batch payment line items with their customer data; it derives from
 * SessionUpdateResponse typed with the same item type and adds its own list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetBatchCheckLineItemsResponse : SessionUpdateResponse<AccountPayableLineItemWithCustomerInformation>
    {
        [DataMember(IsRequired = true)]
        public List<AccountPayableLineItemWithCustomerInformation> AccountPayableLineItemInformationList { get; set; }
        
        public GetBatchCheckLineItemsResponse()
        {
			// Starts as an empty list so a new response never exposes null.
			AccountPayableLineItemInformationList = new List<AccountPayableLineItemWithCustomerInformation>();
        }

    }
}
