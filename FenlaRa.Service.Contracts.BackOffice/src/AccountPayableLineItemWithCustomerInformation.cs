/*
 * Extends the payable line item with customer number, customer name and company strings, all
 * starting empty. Every base-class default still applies, because the base constructor runs first.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AccountPayableLineItemWithCustomerInformation : AccountPayableLineItemInformation
    {
        public AccountPayableLineItemWithCustomerInformation()
        {
            CustomerNumber = string.Empty;
            CustomerName = string.Empty;
            Company = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public String CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public String CustomerName { get; set; }

        [DataMember(IsRequired = true)]
        public String Company { get; set; }
    }
}
