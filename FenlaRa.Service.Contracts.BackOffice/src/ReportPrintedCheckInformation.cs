/*
 * Holds the data for one printed check as a System.Runtime.Serialization data contract: payee name
 * and address, check number, amounts, dates, bank routing and account strings and a ticket number.
 * It also has six groups of thirty numbered nullable slots and three row totals. The constructor
 * gives most single-value members a non-null starting value. The numbered slots start null and the
 * totals start at zero. Nearly every property carries DataMember with IsRequired set, but
 * ClosedDate1, PurchaseOrderNumber1 and BolNumber1 carry no DataMember and are not part of the
 * contract.
 */
using System;
using System.Runtime.Serialization;
using CODE.Framework.Core.Utilities;
using System.Xml.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Only properties marked DataMember belong to this contract. DataContractSerializer does not
    /// run constructors when it rebuilds an object, so the defaults set below apply only to
    /// instances created with new. A deserialized instance holds exactly what the incoming data
    /// carried, including nulls for strings the constructor would otherwise have set to empty.
    /// </summary>
    [DataContract]
    public class ReportPrintedCheckInformation
    {
        /// <summary>
        /// Sets every single-value member except TicketItemAmountPaid, TotalRow1 to TotalRow3,
        /// PurchaseOrderNumber and BolNumber. The strings it assigns start empty rather than null,
        /// so code that builds a check in memory can read those strings without null checks. It
        /// leaves the numbered slot groups untouched, so every TicketNumber, PaidDate, ClosedDate,
        /// PaidAmount, PurchaseOrderNumber and BolNumber slot stays null until something assigns
        /// it.
        /// </summary>
        public ReportPrintedCheckInformation()
        {
            Address1 = string.Empty;
            Address2 = string.Empty;
            // The zero assignments to CheckAmount, CheckNumber, TicketNumber, PaidAmount and
            // CurrencyConversionFactor match the values these value-type properties would hold
            // anyway. Removing them changes nothing. The string and date assignments are the ones
            // that change the starting state.
            CheckAmount = decimal.Zero;
            // CheckDate and, further down, PaidDate each get their own DateHelper.Now() call. The
            // two values come from separate calls, so code should not rely on them being
            // identical.
            CheckDate = DateHelper.Now();
            CheckNumber = 0;
            City = string.Empty;
            PayToCompany = string.Empty;
            Memo = string.Empty;
            CheckingAccount = string.Empty;           
            RoutingNumber = string.Empty;
            CheckingAccountNumber = string.Empty;
            PaidDate = DateHelper.Now();
            PayToTheOrderOf = string.Empty;
            State = string.Empty;
            TicketNumber = 0L;
            Zip = string.Empty;
            PaidAmount = decimal.Zero;
            // Guid is a value type, so this line gives ApCheckId the same value it would hold
            // without the assignment.
            ApCheckId = Guid.Empty;
            CheckAmountText = string.Empty;
            // The conversion factor starts at zero rather than one. Any amount multiplied by it
            // before a caller assigns a factor comes out as 0; for example, 125.00 times the
            // default gives 0.
            CurrencyConversionFactor = decimal.Zero;
            CustomerNumber = string.Empty;
            CustomerAccountNumber = string.Empty;
            
        }

        /// <summary>
        /// IsRequired makes DataContractSerializer throw a SerializationException when it reads
        /// data in which this element is absent. An empty string still counts as present. The same
        /// rule holds for every property marked this way below, including the nullable ones.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }

        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }
        
        [DataMember(IsRequired = true)]
        public decimal CheckAmount { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime CheckDate { get; set; }

        [DataMember(IsRequired = true)]
        public int CheckNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string City { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public string Memo { get; set; }

        [DataMember(IsRequired = true)]
        public string CheckingAccount { get; set; }
      
        /// <summary>
        /// PaidDate is nullable, yet the constructor sets it, so it is null only if a caller clears
        /// it or the incoming data carries a nil value. IsRequired still demands the element, but a
        /// nil element satisfies it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToTheOrderOf { get; set; }

        [DataMember(IsRequired = true)]
        public string State { get; set; }

        /// <summary>
        /// TicketNumber is Int64. CheckNumber above is int, which caps at 2,147,483,647, so a
        /// ticket value above that cannot be copied into CheckNumber without overflow.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int64 TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        /// <summary>
        /// The constructor does not set this property. As a decimal it starts at 0 anyway, so new
        /// instances behave as if it had been assigned decimal.Zero like the other amounts.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TicketItemAmountPaid { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ApCheckId { get; set; }

        [DataMember(IsRequired = true)]
        public string CheckAmountText { get; set; }

        /// <summary>
        /// This non-null decimal starts at zero. It is separate from the numbered PaidAmount1 to
        /// PaidAmount30 slots further down, which are nullable and start null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal PaidAmount { get; set; }

        [DataMember(IsRequired = true)]
        public string RoutingNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CheckingAccountNumber { get; set; }

        /// <summary>
        /// First of thirty nullable TicketNumber slots. Nothing in this class links slot N here to
        /// slot N of the PaidDate, ClosedDate, PaidAmount, PurchaseOrderNumber or BolNumber groups,
        /// so any pairing by index depends entirely on whatever fills them. A null slot is written
        /// as a nil element, which satisfies IsRequired.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int64? TicketNumber1 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber2 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber3 { get; set; }
        
        [DataMember(IsRequired = true)]
        public Int64? TicketNumber4 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber5 { get; set; }
        
        [DataMember(IsRequired = true)]
        public Int64? TicketNumber6 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber7 { get; set; }
        
        [DataMember(IsRequired = true)]
        public Int64? TicketNumber8 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber9 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber10 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber11 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber12 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber13 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber14 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber15 { get; set; }
        
        [DataMember(IsRequired = true)]
        public Int64? TicketNumber16 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber17 { get; set; }
        
        [DataMember(IsRequired = true)]
        public Int64? TicketNumber18 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber19 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber20 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber21 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber22 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber23 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber24 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber25 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber26 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber27 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber28 { get; set; }

        [DataMember(IsRequired = true)]
        public Int64? TicketNumber29 { get; set; }
        
        /// <summary>
        /// TicketNumber30 is the last slot. The class has no collection, so holding more than
        /// thirty ticket values means adding properties here and in each matching group.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int64? TicketNumber30 { get; set; }

        /// <summary>
        /// PaidDate1 to PaidDate30 are separate from the single PaidDate. Unlike it, they are not
        /// set in the constructor and start null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? PaidDate1 { get; set; }
        
        [DataMember(IsRequired = true)]
        public DateTime? PaidDate2 { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate3 { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate4 { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate5 { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate6 { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate7 { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate8 { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate9 { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate10 { get; set; }
        
        [DataMember(IsRequired = true)]
        public DateTime? PaidDate11 { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate12 { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate13 { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate14 { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate15 { get; set; }

         [DataMember(IsRequired = true)]
        public DateTime? PaidDate16 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate17 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate18 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate19 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate20 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate21 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate22 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate23 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate24 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate25 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate26 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate27 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate28 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate29 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? PaidDate30 { get; set; }

         /// <summary>
         /// ClosedDate1 has no DataMember attribute, so under this DataContract the serializer
         /// neither writes nor reads it. A value set here stays on the local object only, and a
         /// deserialized instance always has it null.
         /// </summary>
         public DateTime? ClosedDate1 { get; set; }

         /// <summary>
         /// From ClosedDate2 onward the slots are contract members again. ClosedDate2 through
         /// ClosedDate30 travel with the object while ClosedDate1 does not.
         /// </summary>
         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate2 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate3 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate4 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate5 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate6 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate7 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate8 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate9 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate10 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate11 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate12 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate13 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate14 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate15 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate16 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate17 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate18 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate19 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate20 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate21 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate22 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate23 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate24 { get; set; }
        
         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate25 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate26 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate27 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate28 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate29 { get; set; }

         [DataMember(IsRequired = true)]
         public DateTime? ClosedDate30 { get; set; }

         /// <summary>
         /// These nullable amounts tell an unused slot from a zero amount. For example, a slot
         /// holding 0.00 is written as 0, while a slot never assigned is written as a nil element.
         /// </summary>
         [DataMember(IsRequired = true)]
         public decimal? PaidAmount1 { get; set; }
         
         [DataMember(IsRequired = true)]
         public decimal? PaidAmount2 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount3 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount4 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount5 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount6 { get; set; }
         
         [DataMember(IsRequired = true)]
         public decimal? PaidAmount7 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount8 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount9 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount10 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount11 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount12 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount13 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount14 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount15 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount16 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount17 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount18 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount19 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount20 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount21 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount22 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount23 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount24 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount25 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount26 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount27 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount28 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount29 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal? PaidAmount30 { get; set; }

         /// <summary>
         /// PurchaseOrderNumber1 lacks DataMember, so only PurchaseOrderNumber2 to
         /// PurchaseOrderNumber30 are serialized. This slot is null on any deserialized instance.
         /// </summary>
         public string PurchaseOrderNumber1 { get; set; }

         /// <summary>
         /// PurchaseOrderNumber2 and the later slots are contract members. They start null because
         /// the constructor leaves every numbered string slot unset.
         /// </summary>
         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber2 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber3 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber4 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber5 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber6 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber7 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber8 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber9 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber10 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber11 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber12 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber13 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber14 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber15 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber16 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber17 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber18 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber19 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber20 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber21 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber22 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber23 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber24 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber25 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber26 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber27 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber28 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber29 { get; set; }

         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber30 { get; set; }

         /// <summary>
         /// BolNumber1 lacks DataMember as well, so it is skipped by the serializer and stays null
         /// after deserialization. Only BolNumber2 to BolNumber30 are exchanged.
         /// </summary>
         public string BolNumber1 { get; set; }

         /// <summary>
         /// BolNumber2 and the later slots are contract members and start null. A null value is
         /// written as a nil element, which still counts as present for IsRequired.
         /// </summary>
         [DataMember(IsRequired = true)]
         public string BolNumber2 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber3 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber4 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber5 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber6 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber7 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber8 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber9 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber10 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber11 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber12 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber13 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber14 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber15 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber16 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber17 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber18 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber19 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber20 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber21 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber22 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber23 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber24 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber25 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber26 { get; set; }
         
         [DataMember(IsRequired = true)]
         public string BolNumber27 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber28 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber29 { get; set; }

         [DataMember(IsRequired = true)]
         public string BolNumber30 { get; set; }


         /// <summary>
         /// TotalRow1 to TotalRow3 are plain decimals that the constructor does not set, so each
         /// starts at 0 and is never null. Nothing in this class computes them from the numbered
         /// PaidAmount slots, so they hold only what a caller or the incoming data puts there.
         /// </summary>
         [DataMember(IsRequired = true)]
         public decimal TotalRow1 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal TotalRow2 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal TotalRow3 { get; set; }

         [DataMember(IsRequired = true)]
         public decimal CurrencyConversionFactor { get; set; }

         /// <summary>
         /// CustomerNumber and CustomerAccountNumber are set to empty strings in the constructor,
         /// so new instances have them non-null. PurchaseOrderNumber and BolNumber below get no
         /// such default.
         /// </summary>
         [DataMember(IsRequired = true)]
         public string CustomerNumber { get; set; }

         [DataMember(IsRequired = true)]
         public string CustomerAccountNumber { get; set; }


         /// <summary>
         /// This single PurchaseOrderNumber is a full contract member and is separate from the
         /// numbered slots. The constructor does not set it, so a new instance holds null here
         /// while the customer strings above hold empty strings.
         /// </summary>
         [DataMember(IsRequired = true)]
         public string PurchaseOrderNumber { get; set; }

         /// <summary>
         /// Like PurchaseOrderNumber, BolNumber is null on a new instance. When the object is
         /// serialized with it still null, it is written as a nil element, which satisfies
         /// IsRequired on the reading side.
         /// </summary>
         [DataMember(IsRequired = true)]
         public string BolNumber { get; set; }


    }
}
