/*
 * Holds one summarised scale-purchase row that the back-office contracts pass between service and
 * client: ticket and line identifiers, commodity and yard details, gross, tare and net weights
 * with costs under the Ticket, Lb, Gt, Nt and Ea prefixes, running totals, customer data, sales
 * values and currency. The type has no logic of its own. Its constructor only seeds defaults, so
 * an object built in code has empty strings, empty GUIDs and zero amounts instead of nulls. Every
 * property is a required data member, so an incoming payload that lacks any one of them fails
 * deserialisation rather than leaving that property at its default.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SummaryScalePurchaseInformation
    {
        /// <summary>
        /// DataContractSerializer creates instances without calling this constructor, so these
        /// defaults apply only to objects made with new; a deserialised instance carries exactly
        /// the values in the payload.
        /// </summary>
        public SummaryScalePurchaseInformation()
        {
            CommodityId = Guid.Empty;
            Code = string.Empty;
            PrintDescription = string.Empty;
            SoldInUnits = false;
            CommodityGroup = string.Empty;
            CommodityType = string.Empty;
            TypeGroup = string.Empty;
            // DateClosed is nullable, yet it starts at DateHelper.Now() rather than null, so code
            // testing HasValue sees true on a fresh object until a caller clears it.
            DateClosed = DateHelper.Now();
            ExtendedAmount = 0;
            TicketGrossWeight = 0;
            TicketTareWeight = 0;
            TicketNetWeight = 0;
            // Both Lb conversion factors start at 0, so any product computed with them is 0 until
            // they are set, and dividing a decimal by either one throws DivideByZeroException.
            LbPriceConversionFactor = 0;
            LbWeightConversionFactor = 0;
            TicketCost = 0;
            LbGrossWeight = 0;
            LbTareWeight = 0;
            LbNetWeight = 0;
            LbCost = 0;
            PrintDescription = string.Empty;
            Price = 0;
            ScaleUnit = string.Empty;
            TareWeight = 0;
            TicketNumber = 0;
            TicketStatus = 0;
            UnitOfMeasure = string.Empty;
            GtGrossWeight = 0;
            GtTareWeight = 0;
            GtNetWeight = 0;
            NtGrossWeight = 0;
            NtTareWeight = 0;
            NtNetWeight = 0;
            NtCost = 0;
            EaNetWeight = 0;
            GtCost = 0;
            EaGrossWeight = 0;
            EaTareWeight = 0;
            EaCost = 0;
            YardName = string.Empty;
            YardId = Guid.Empty;
            ParentId = Guid.Empty;
            LoadCount = 0;
            // The range bounds are carried as strings, not DateTime values, and start empty; this
            // class sets no format for them.
            StartDateValue = string.Empty;
            EndDateValue = string.Empty;
            TotalCost = 0;
            // The totals are plain stored values, not derived from the line-level weights and
            // costs in this class, so they hold whatever the code filling the object assigns.
            TotalCostPerLb = 0;
            TotalCostPerGt = 0;
            TotalCostPerUnit = 0;
            TotalNetWeightLb = 0;
            TotalNetWeightGt = 0;
            TotalUnits = 0;
            TotalCostPerNt = 0;
            TotalNetWeightNt = 0;
            UnitCost = 0;
            Quantity = 0;
            IsParentItem = false;
            IsConsolidated = false;
            ParentCommodityName = string.Empty;
            ParentCommodityCode = string.Empty;
            TicketItemId = Guid.Empty;
            CustomerAccountTypeId = Guid.Empty;
            CustomerAccountType = string.Empty;
            // PaidDate, like DateClosed, is nullable but defaults to DateHelper.Now(), whereas
            // DateCreated is a non-nullable DateTime.
            PaidDate = DateHelper.Now();
            DateCreated = DateHelper.Now();
            DateFilter = string.Empty;
            Operator = string.Empty;
            SalesPrice = 0;
            SalesPriceUom = string.Empty;
            SalesValue = 0;
            // CurrencyId is a nullable Guid but is set to Guid.Empty, so a fresh object reports
            // HasValue as true rather than holding null.
            CurrencyId = Guid.Empty;
            // The currency conversion factor starts at 0, so an amount scaled by it reads 0 until
            // the factor is assigned.
            CurrencyConversionFactor = 0;
        }

        /// <summary>
        /// A required data member makes DataContractSerializer throw a SerializationException when
        /// that member is absent from the incoming data, and every property of this class is marked
        /// that way.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal LbGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        /// <summary>
        /// TicketHeadId is not assigned in the constructor; it keeps the default Guid value, the
        /// same Guid.Empty that TicketItemId gets explicitly.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int TicketStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string CommodityGroup { get; set; }

        [DataMember(IsRequired = true)]
        public string TypeGroup { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GtGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GtCost { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EaGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EaCost { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public decimal LbNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GtNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EaNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TicketGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TicketTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TicketCost { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TicketNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal LbPriceConversionFactor { get; set; }

        [DataMember(IsRequired = true)]
        public string CommodityType { get; set; }

        [DataMember(IsRequired = true)]
        public decimal LbCost { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GtTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NtGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NtTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NtNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EaTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal LbTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NtCost { get; set; }

        [DataMember(IsRequired = true)]
        public decimal LbWeightConversionFactor { get; set; }

        [DataMember(IsRequired = true)]
        public bool SoldInUnits { get; set; }

        [DataMember(IsRequired = true)]
        public int LoadCount { get; set; }

        [DataMember(IsRequired = true)]
        public string StartDateValue { get; set; }

        [DataMember(IsRequired = true)]
        public string EndDateValue { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalCost { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalCostPerLb { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalCostPerGt { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalCostPerUnit { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalNetWeightLb { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalNetWeightGt { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalUnits { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalNetWeightNt { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalCostPerNt { get; set; }

        [DataMember(IsRequired = true)]
        public decimal UnitCost { get; set; }


        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }


        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// ParentId, IsParentItem and IsConsolidated are independent stored values; nothing in this
        /// class keeps them in agreement, and all start as Guid.Empty or false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsParentItem { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsConsolidated { get; set; }

        [DataMember(IsRequired = true)]
        public string ParentCommodityName { get; set; }

        [DataMember(IsRequired = true)]
        public string ParentCommodityCode { get; set; }

        /// <summary>
        /// Company, FirstName and LastName are the only strings the constructor does not seed, so
        /// they are null on a new object, while every other string here starts empty.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerAccountTypeId { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAccountType { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public string DateFilter { get; set; }

        [DataMember(IsRequired = true)]
        public string Operator { get; set; }

        /// <summary>
        /// SalesPrice, SalesPriceUom and SalesValue are stored independently; SalesValue is not
        /// computed from the other two in this class.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal SalesPrice { get; set; }

        [DataMember(IsRequired = true)]
        public string SalesPriceUom { get; set; }

        [DataMember(IsRequired = true)]
        public decimal SalesValue { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal CurrencyConversionFactor { get; set; }
    }
}
