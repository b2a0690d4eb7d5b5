/*
 * Entity for a contract head at a yard. It holds bill-to and ship-to customers with optional
 * addresses and carrier, payment terms, currency, unit of measure and status as an int. It also
 * holds dates, order and shipping texts, and invoice and shipment options. It owns items, notes
 * and freight rates through collections the constructor starts empty, and may point to an invoice
 * head through InvoiceHeadId.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ContractHead
    {
        public ContractHead()
        {
            this.ContractItems = new HashSet<ContractItem>();
            this.ContractNotes = new HashSet<ContractNote>();
            this.FreightRates = new HashSet<FreightRate>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid BillToId { get; set; }
        public System.Guid ShipToId { get; set; }
        /// <summary>
        /// The Nullable keys are optional: carrier, addresses, voiding user, invoice head and the
        /// list-value choices may each be null. The plain Guid keys must always hold a value.
        /// </summary>
        public Nullable<System.Guid> CarrierId { get; set; }
        public Nullable<System.Guid> BillToAddressId { get; set; }
        public Nullable<System.Guid> ShipToAddressId { get; set; }
        public System.Guid PaymentTermsId { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public Nullable<System.Guid> VoidedByUserId { get; set; }
        public System.Guid UnitOfMeasureId { get; set; }
        public System.Guid CurrencyId { get; set; }
        public Nullable<System.Guid> InvoiceHeadId { get; set; }
        public Nullable<System.Guid> TraderUdlvId { get; set; }
        public Nullable<System.Guid> FreightOnBoardUdlvId { get; set; }
        public Nullable<System.Guid> BillOfLadingNameUdlvId { get; set; }
        public Nullable<System.Guid> FreightTermsUdlvId { get; set; }
        public Nullable<System.Guid> ShipViaUdlvId { get; set; }
        public Nullable<System.Guid> ContractTypeBasedOnCommodityUdlvId { get; set; }
        public long ContractNumber { get; set; }
        public int ContractStatus { get; set; }
        public bool IsFinished { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> BeginDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public Nullable<System.DateTime> VoidDate { get; set; }
        public string ContractDescription { get; set; }
        public string ShipToOrderNumber { get; set; }
        public string ShipToContact { get; set; }
        public string ShipToCarrier { get; set; }
        public string BillToContact { get; set; }
        public string BillToOrderNumber { get; set; }
        public string BookingNumber { get; set; }
        public bool InvoiceOnMillOn { get; set; }
        public bool IsBillable { get; set; }
        public bool InvoicePrinted { get; set; }
        /// <summary>
        /// TotalOrderWeight is stored on its own. Nothing in this class keeps it equal to the sum
        /// of the items' OrderWeight, so code that edits items must update it.
        /// </summary>
        public decimal TotalOrderWeight { get; set; }
        public string UnitOfMeasure { get; set; }
        public bool AllowAddMaterials { get; set; }
        public int ShipmentType { get; set; }
        public int InventoryTagPrintOption { get; set; }
        public bool EmailAtClose { get; set; }
        /// <summary>
        /// The maximum and minimum shipment weights are separate decimals. Nothing here checks that
        /// the minimum is not above the maximum.
        /// </summary>
        public decimal MaxShipmentWeight { get; set; }
        public decimal MinShipmentWeight { get; set; }
        public bool AutoCreateFreight { get; set; }
        public bool InternationalExport { get; set; }
    
        public virtual ICollection<ContractItem> ContractItems { get; set; }
        public virtual ICollection<ContractNote> ContractNotes { get; set; }
        /// <summary>
        /// Only one navigation each is declared for customer, customer address, user and list
        /// value, though several keys above point at each kind, so the other keys are read as raw
        /// Guids.
        /// </summary>
        public virtual Customer Customer { get; set; }
        public virtual CustomerAddress CustomerAddress { get; set; }
        public virtual ICollection<FreightRate> FreightRates { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
        public virtual User User { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
