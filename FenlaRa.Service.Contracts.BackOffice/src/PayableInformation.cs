using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A data contract used to pass aggregated Account payable payment method data
    /// </summary>
    [DataContract]
    public class PayableInformation
    {
        /// <summary>
        /// Constructors this instance.
        /// </summary>
        public PayableInformation()
        {
            // Every key starts as an empty Guid, so a new payable is unlinked to any ticket,
            // customer or payment method until filled.
            Id = Guid.Empty;
            TicketHeadId = Guid.Empty;
            PayToId = Guid.Empty;
            PayToCustomer = string.Empty;
            AmountDue = decimal.Zero;
            PaymentMethodUdlId = Guid.Empty;
            // HoldUntilDate starts at the minimum date, which leaves the payable with no hold.
            HoldUntilDate = DateHelper.Min();
            // The default status is Closed, not open, and PaidDate defaults to now; set both
            // explicitly when building an unpaid payable.
            PaymentStatus = PaymentStatus.Closed;
            PaidDate = DateHelper.Now();
            // PaidAmount starts at zero apart from AmountDue, so a partly paid payable carries
            // both values.
            PaidAmount = decimal.Zero;
        }

        ///<summary>Gets or sets a Guid value to indicate the unique Id field from the AccountPayable</summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        ///<summary>Gets or sets a Guid value to indicate the unique Id field from the TicketHead</summary>
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        ///<summary>Gets or sets a Guid value to indicate the unique Id field from the Customer</summary>
        [DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }

        ///<summary>Gets or sets a PayToCustomer</summary>
        [DataMember(IsRequired = true)]
        public string PayToCustomer { get; set; }
        ///<summary>Gets or sets a AmountDue</summary>
        [DataMember(IsRequired = true)]
        public decimal AmountDue { get; set; }
        ///<summary>Gets or sets a Guid value to indicate the unique Id field of the payment method under user defined list .</summary>
        [DataMember(IsRequired = true)]
        public Guid PaymentMethodUdlId { get; set; }
        ///<summary>Gets or sets a HoldUntilDate</summary>
        [DataMember(IsRequired = true)]
        public DateTime HoldUntilDate { get; set; }
        ///<summary>Gets or sets a PaymentStatus</summary>
        [DataMember(IsRequired = true)]
        public PaymentStatus PaymentStatus { get; set; }
        ///<summary>Gets or sets a PaidDate</summary>
        [DataMember(IsRequired = true)]
        public DateTime PaidDate { get; set; }
        ///<summary>Gets or sets a PaidAmount</summary>
        [DataMember(IsRequired = true)]
        public decimal PaidAmount { get; set; }
    }
}
