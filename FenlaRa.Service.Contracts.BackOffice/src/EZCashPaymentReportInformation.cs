/*
 * Holds one row of a payment report: when and under which receipt a payment was made, its amounts,
 * and the customer, ticket and yard it belongs to.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    #region references
    using System;
    using System.Runtime.Serialization;
    #endregion
    
    [DataContract]
    public class EZCashPaymentReportInformation
    {
        public EZCashPaymentReportInformation()
        {
            // PaidDate is the only nullable member and starts as null, so a row built in code has
            // no paid date until one is assigned. The three decimal amounts start at zero and the
            // ticket number at 0.
            PaidDate = null;
            ReceiptNumber = string.Empty;
            EZCashAmount = 0.0M;
            VoidAmount = 0.0M;
            CustomerId = Guid.Empty;
            CustomerName = string.Empty;
            TicketNumber = 0;
            YardId = Guid.Empty;
            YardName = string.Empty;
            AccountPayableAmt = 0.00M;
        }

        /// <summary>
        /// Although nullable, this member is still required: the element must be present in
        /// incoming data, but it may carry a nil value.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }

        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EZCashAmount { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal VoidAmount { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal AccountPayableAmt { get; set; }
    }
}
