/*
 * Response to saving a cashier entry from an AP line item, returning the saved line item and a
 * check id. A new response holds an empty line item object and Guid.Empty for the check id.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveAccountPayableCashierFromApLineResponse : RequestAndResponse.BaseResponse
    {
        public SaveAccountPayableCashierFromApLineResponse()
        {
            ApLineItem = new AccountPayableLineItemInformation();//object for AccountPayableLineItemInformation class
            CheckId = Guid.Empty;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public AccountPayableLineItemInformation ApLineItem { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid CheckId { get; set; } 
    }
}
