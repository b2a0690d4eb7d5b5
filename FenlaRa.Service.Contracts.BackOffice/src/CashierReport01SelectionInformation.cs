/*
 * Holds one row of cashier report data: drawer balances and cash movements, ticket and receipt
 * identifiers, totals for each payment method, and flags that mark what kind of row it is. The
 * constructor sets every money field to zero, every id to Guid.Empty and every string to empty.
 * PaidDate is stamped with DateHelper.Now() when the object is built. No property is computed from
 * another, so the class only stores what a caller fills in.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Because the class has DataContract, DataContractSerializer writes only the DataMember
    /// properties. IsRequired = true on each one makes deserialization fail if any of them is
    /// missing from the incoming data.
    /// </summary>
    [DataContract]
    public class CashierReport01SelectionInformation
    { 
        #region Constructor

        public CashierReport01SelectionInformation()
        {
            // All the DateTime? fields except PaidDate start as null. VoidDate and TransactionDate
            // are never assigned here, so they are null as well.
            AddRemoveDate = null;
            BeginningBalance = decimal.Zero;
            EndingBalance = decimal.Zero;
            CashAdded = decimal.Zero;
            CashRemoved = decimal.Zero;
            CashPayments = decimal.Zero;
            CashInDrawer = decimal.Zero;
            CashOverShort = decimal.Zero;
            DateClosed = null;
            User = string.Empty;
            DateOpen = null;
            CloseOutUser = string.Empty;
            CashierId = Guid.Empty;
            // TicketNumber and ReceiptNumberInt are longs that start at 0, while ReceiptNumber is
            // a string. Nothing in this class keeps the string and numeric receipt values in step.
            TicketNumber = 0;
            ReceiptNumber = string.Empty;
            ReceiptNumberInt = 0;
            TimeCreated = null;
            Operator = string.Empty;
            DrawerId = Guid.Empty;
            DrawerName = string.Empty;
            // The totals are typed decimal?, but the constructor assigns 0 rather than null, so a
            // new row reads as zero totals. A total is null only if a caller sets it that way or
            // the serialized data carries a null.
            PaymentTotal = 0;
            TotalCash = 0;
            TotalCheck = 0;
            TotalEzCash = 0;
            TotalWriteOff = 0;
            TotalInvoice = 0;
            TotalTransferToAccounting = 0;
            TotalCreditCard = 0;
            TotalPayMethodDeduction = 0;
            // PaidDate records the time the object was built, not the time of any payment.
            // PaidDateString stays empty and is not derived from the date, so setting one leaves
            // the other unchanged.
            PaidDate = DateHelper.Now();
            PaidDateString = string.Empty;
            PaymentMethod = 0;
            AddRemoveCashValue = decimal.Zero;
            YardId = Guid.Empty;
            YardName = string.Empty;
            CustomerName = string.Empty;
            CurrencyId = Guid.Empty;
            CurrencyCode = string.Empty;
            // TransactionType and PaymentMethod are plain ints that default to 0. The class does
            // not check them against any range.
            TransactionType = 0;
            // The four bool flags start false. A new row is not marked as a ticket payment, a
            // voided payment, a cash add/remove or a drawer over/short entry until a caller sets
            // one of them.
            TicketPayment = false;
            VoidedPayment = false;
            AddRemoveCash = false;
            DrawerOverShort = false;
            CashRemainderPaid = decimal.Zero;
        }

        #endregion

        #region Properties



        [DataMember(IsRequired = true)]
        public DateTime? AddRemoveDate { get; set; }
       

        [DataMember(IsRequired = true)]
        public decimal BeginningBalance { get; set; }
      

        [DataMember(IsRequired = true)]
        public decimal EndingBalance { get; set; }
      

        [DataMember(IsRequired = true)]
        public decimal CashAdded { get; set; }
      

        [DataMember(IsRequired = true)]
        public decimal CashRemoved { get; set; }
      

        [DataMember(IsRequired = true)]
        public decimal CashPayments { get; set; }
      

        [DataMember(IsRequired = true)]
        public decimal CashInDrawer { get; set; }
      

        [DataMember(IsRequired = true)]
        public decimal CashOverShort { get; set; }
       

        [DataMember(IsRequired = true)]
        public string User { get; set; }
       

        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }
       

        [DataMember(IsRequired = true)]
        public DateTime? DateOpen { get; set; }
       

        [DataMember(IsRequired = true)]
        public string CloseOutUser { get; set; }
       

        [DataMember(IsRequired = true)]
        public Guid CashierId { get; set; }
       

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }
       

        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }
       

        [DataMember(IsRequired = true)]
        public DateTime? TimeCreated { get; set; }
       

        [DataMember(IsRequired = true)]
        public string Operator { get; set; }
       

        [DataMember(IsRequired = true)]
        public Guid DrawerId { get; set; }
       

        [DataMember(IsRequired = true)]
        public string DrawerName { get; set; }
       

        /// <summary>
        /// These totals are nullable, and C# lifted addition gives null when either side is null.
        /// For example, 5 + null is null, so a consumer summing them needs GetValueOrDefault or a
        /// null check.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal? PaymentTotal { get; set; }
       

        [DataMember(IsRequired = true)]
        public decimal? TotalCash { get; set; }
       

        [DataMember(IsRequired = true)]
        public decimal? TotalCheck { get; set; }
       

        [DataMember(IsRequired = true)]
        public decimal? TotalEzCash { get; set; }
       

        [DataMember(IsRequired = true)]
        public decimal? TotalWriteOff { get; set; }
       

        [DataMember(IsRequired = true)]
        public decimal? TotalInvoice { get; set; }
       

        [DataMember(IsRequired = true)]
        public decimal? TotalTransferToAccounting { get; set; }
       

        [DataMember(IsRequired = true)]
        public decimal? TotalCreditCard { get; set; }
       

        [DataMember(IsRequired = true)]
        public decimal? TotalPayMethodDeduction { get; set; }
       

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }
       

        [DataMember(IsRequired = true)]
        public DateTime? VoidDate { get; set; }
       

        [DataMember(IsRequired = true)]
        public bool TicketPayment { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool VoidedPayment { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool AddRemoveCash { get; set; }
      

        [DataMember(IsRequired = true)]
        public bool DrawerOverShort { get; set; }
       

        [DataMember(IsRequired = true)]
        public int TransactionType { get; set; }
      

        [DataMember(IsRequired = true)]
        public DateTime? TransactionDate { get; set; }
        
        [DataMember(IsRequired = true)]
        public int PaymentMethod { get; set; }
       

        [DataMember(IsRequired = true)]
        public decimal AddRemoveCashValue { get; set; }
        
        [DataMember(IsRequired = true)]
        public string PaidDateString { get; set; }
    
        [DataMember(IsRequired = true)]
        public long ReceiptNumberInt { get; set; }
        
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
       

        [DataMember(IsRequired = true)]
        public decimal CashRemainderPaid { get; set; }
      

        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }
      

        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }
      

        [DataMember(IsRequired = true)]
        public string CurrencyCode { get; set; }
     
        #endregion

    }
}
