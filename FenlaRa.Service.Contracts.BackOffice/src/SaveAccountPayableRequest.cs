using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to save several payable lines in one call.
    /// </summary>
    public class SaveAccountPayableRequest : RequestAndResponse.BaseRequest
    {
        public SaveAccountPayableRequest()
        {
            // Starts empty, so sending it unfilled passes an empty list rather than null.
            ApLineItems = new List<AccountPayableLineItemInformation>(); // object of list for ap line items
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<AccountPayableLineItemInformation> ApLineItems { get; set; } // variable representing ap line items
    }
}
