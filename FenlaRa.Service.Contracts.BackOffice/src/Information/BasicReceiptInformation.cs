/*
 * Carries a receipt's number, the customer's three name parts, and the paid date and amount, with
 * every string starting empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class BasicReceiptInformation
    {
        public BasicReceiptInformation()
        {
            ReceiptNumber = string.Empty;
            CustomerFirstName = string.Empty;
            CustomerMiddleName = string.Empty;
            CustomerLastName = string.Empty;
            // PaidDate starts null, so a receipt built in code has no paid date until one is
            // assigned; PaidAmount is not set and keeps the decimal default of zero.
            PaidDate = null;
        }

        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerMiddleName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerLastName { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PaidAmount { get; set; }
    }
}
