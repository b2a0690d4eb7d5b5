using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Request to void a cheque payment on payable lines.
    /// </summary>
    public class VoidAccountPayableCheckFromApLineRequest : SessionUpdateRequest
    {
        public VoidAccountPayableCheckFromApLineRequest()
        {
            // Every new request gets a fresh random line id, so callers must set the real ApLineId
            // or the void names a line that does not exist.
            ApLineId = System.Guid.NewGuid(); //Variable to Void Line id
            ApLineItemsToVoid = new List<AccountPayableLineItemInformation>(); //list of line item to void
            CashDrawerId = Guid.Empty; //variable to have the cash drawer void id
            YardId = Guid.Empty; //variable to have the yard void id
            // ReceiptNumber is a string here, while the payment requests use a long.
            ReceiptNumber = string.Empty; //variable for receipt number
            SessionItemType = 0;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid ApLineId { get; set; } //variable to have the line item void id
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public List<AccountPayableLineItemInformation> ApLineItemsToVoid { get; set; }//list of void line item
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid CashDrawerId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public string ReceiptNumber { get; set; } //variable to get the receipt number
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid YardId { get; set; }//variable to have the yard void id
    }
}
