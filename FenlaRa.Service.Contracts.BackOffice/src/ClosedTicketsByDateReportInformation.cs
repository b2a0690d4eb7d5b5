/*
 * Holds one flattened row of the closed-tickets-by-date report: ticket header data, one line item
 * with weights, price and amounts, an optional deduction, payee and customer names, addresses and
 * phones, yard, currency and shipping references, plus paid and balance totals named for date,
 * yard and report. All members are required data members, so DataContractSerializer rejects input
 * missing any one of them. The class computes nothing, so totals, display strings and amounts hold
 * only what the producer sets.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract]
    public class ClosedTicketsByDateReportInformation
    {
        /// <summary>
        /// Defaults apply only to objects built in code, since DataContractSerializer skips
        /// constructors when it deserializes. Several nullable members get non-null starting values
        /// here, so a fresh instance never shows null for DateClosed, PaidDate, DeductionId,
        /// DeductionWeight, DeductionPercent or DeductionType.
        /// </summary>
        public ClosedTicketsByDateReportInformation()
        {
            TicketHeadId = Guid.Empty;
            StatusDisplay=string.Empty;
            // Status is an int and StatusDisplay is a separate string, and nothing in this class
            // derives one from the other.
            Status=0;
            AmountDue=0;
            TicketLineItemId = Guid.Empty;
            Code=string.Empty;
            Commodity=string.Empty;
            Company=string.Empty;
            // DateClosed and PaidDate are DateTime? yet start with DateHelper.Now(), so a null
            // check on a fresh instance reads them as set. Only CustomerShipDate starts null.
            DateClosed= DateHelper.Now();
            GrossWeight=0;
            Oper=string.Empty;
            PaidAmount=0;
            Price=0;
            ScaleUnit=string.Empty;
            ExtendedAmount=0;
            // TicketDate is a plain DateTime and cannot be null, unlike DateClosed and PaidDate.
            TicketDate= DateHelper.Now();
            TicketNumber=0;
            UnitOfMeasure=string.Empty;
            TareWeight=0;
            ShowDetails=false;
            CustomerNumber=string.Empty;
            NetWeight=0;
            HoldDescription=string.Empty;
            PayToId = Guid.Empty;
            PayToCompanyName=string.Empty;
            PayToFirstName=string.Empty;
            PayToLastName=string.Empty;
            PayToMiddleName=string.Empty;
            PayToAddress1=string.Empty;
            PayToAddress2=string.Empty;
            PayToCity=string.Empty;
            PayToState=string.Empty;
            PayToZip=string.Empty;
            PayToPhone=string.Empty;
            PayToWorkPhone=string.Empty;
            CustomerCompanyName=string.Empty;
            CustomerFirstName=string.Empty;
            CustomerLastName=string.Empty;
            CustomerMiddleName=string.Empty;
            CustomerAddress1=string.Empty;
            CustomerAddress2=string.Empty;
            CustomerCity=string.Empty;
            CustomerState=string.Empty;
            CustomerZip=string.Empty;
            CustomerPhone=string.Empty;
            CustomerWorkPhone=string.Empty;
            SalesValue=0;
            SalesUnitOfMeasure=string.Empty;
            SalesMargin=0;
            YardId = Guid.Empty;
            YardName=string.Empty;
            CommodityId = Guid.Empty;
            DisplayDate=string.Empty;
            PaidDate= DateHelper.Now();
            DisplayFilter = string.Empty;
            TicketItemId = Guid.Empty;
            // DeductionId is Guid? but starts as Guid.Empty, not null. On a fresh instance
            // HasValue is true and the value is Guid.Empty, so a test for a missing deduction has
            // to check both.
            DeductionId = Guid.Empty;
            DeductionWeight = 0;
            DeductionDescription =string.Empty;
            // 00 is just the int literal 0. DeductionType and DeductionPercent become a non-null
            // zero, and the totals below become decimal zero by implicit conversion.
            DeductionType = 00;
            DeductionPercent = 00;
            TotalTaxAmount= 0;
            // DeductionTypeDisplay is a free string kept apart from the numeric DeductionType,
            // just as DedcutionDollar is kept apart from DeductionWeight and DeductionPercent. No
            // member here converts between them.
            DeductionTypeDisplay = string.Empty;
            DedcutionDollar = 0;
            // The paid and balance totals for date, yard and report all start at zero and are
            // plain stored values. Nothing here sums line amounts into them.
            DatePaidTotal = 00;
            DateBalanceTotal = 00;
            YardPaidTotal = 00;
            YardBalanceTotal = 00;
            ReportPaidTotal = 00;
            ReportBalanceTotal = 00;
            Quantity = 0;
            // ForeignCurrencyRate starts at 0. Decimal division by this default throws
            // DivideByZeroException and multiplying by it gives 0, so converting with it before a
            // rate is assigned yields 0 or an exception.
            ForeignCurrencyRate = 0;
            // BaseCurrencyId, TicketCurrencyId and TicketCurrencyCode start empty and are
            // independent, and nothing checks that the code matches the id.
            BaseCurrencyId = Guid.Empty;
            TicketCurrencyId = Guid.Empty;
            TicketCurrencyCode = string.Empty;
            // LineItemSequenceNumber starts at 0 on every code-built instance, so two fresh rows
            // share the same sequence until one is assigned.
            LineItemSequenceNumber = 0;
            // JobNumber, BolNumber and CustomerReferanceNumber start as empty strings rather than
            // null, so string operations on a fresh instance do not meet null.
            JobNumber = string.Empty;
            BolNumber = string.Empty;
            CustomerReferanceNumber = string.Empty;
            CustomerShipDate = null;
            CustomerAccountType = string.Empty;
            IsFreight = false;
            
        }

        [DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AmountDue { get; set; }

        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        /// <summary>
        /// Declared as DateTime?, so a serialized row may carry no close date, even though the
        /// constructor fills it whenever it runs.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string Oper { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PaidAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime TicketDate { get; set; }

        /// <summary>
        /// TicketNumber is a long, so ticket numbers beyond the int range survive the round trip.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public bool ShowDetails { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public int Status { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

 

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string HoldDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCompanyName { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToLastName { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToMiddleName { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCity { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToState { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToZip { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToPhone { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToWorkPhone { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerCompanyName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerLastName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerMiddleName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerCity { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerState { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerZip { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerPhone { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerWorkPhone { get; set; }

        /// <summary>
        /// SalesValue, SalesUnitOfMeasure and SalesMargin start at zero or empty. Any margin figure
        /// comes from the producer, not from Price or SalesValue in this class.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal SalesValue { get; set; }

        [DataMember(IsRequired = true)]
        public string SalesUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public decimal SalesMargin { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string StatusDisplay { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public string DisplayDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }

        [DataMember(IsRequired = true)]
        public string DisplayFilter { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? DeductionId { get; set; }

         [DataMember(IsRequired = true)]
        public decimal? DeductionWeight { get; set; }

         [DataMember(IsRequired = true)]
        public string DeductionDescription  { get; set; }

        [DataMember(IsRequired = true)]
        public int? DeductionPercent  { get; set; }

        [DataMember(IsRequired = true)]
        public int? DeductionType { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalTaxAmount  { get; set; }

        [DataMember(IsRequired = true)]
        public string DeductionTypeDisplay  { get; set; }

        [DataMember(IsRequired = true)]
        public decimal DedcutionDollar  { get; set; }

        /// <summary>
        /// TicketLineItemId and TicketItemId are two separate Guid members, both Guid.Empty by
        /// default, and this class does not require them to be equal.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TicketLineItemId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal DatePaidTotal { get; set; }

        [DataMember(IsRequired = true)]
        public decimal DateBalanceTotal { get; set; }

        [DataMember(IsRequired = true)]
        public decimal YardPaidTotal { get; set; }

        [DataMember(IsRequired = true)]
        public decimal YardBalanceTotal { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ReportPaidTotal { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ReportBalanceTotal { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ForeignCurrencyRate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid BaseCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public string TicketCurrencyCode { get; set; }

        [DataMember(IsRequired = true)]
        public int LineItemSequenceNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string JobNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string BolNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerReferanceNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? CustomerShipDate { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAccountType { get; set; }

         /// <summary>
         /// IsFreight defaults to false and, like every flag here, is only carried; this class
         /// never acts on it.
         /// </summary>
         [DataMember(IsRequired = true)]
        public bool IsFreight { get; set; }



    }
}
