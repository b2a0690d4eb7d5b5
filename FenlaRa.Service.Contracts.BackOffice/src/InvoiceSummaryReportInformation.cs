/*
 * Holds one flattened row of invoice reporting data, joining invoice, contract, shipment, shipment
 * item, mill weights, void details and yard into one serializable object. The constructor gives
 * each member except MillTicket a neutral default: an empty Guid, an empty string, zero, false or
 * null. It sets InvoiceDate and TransferDate from DateHelper.Now(). Every property is a DataMember
 * with IsRequired set, so a DataContractSerializer payload that leaves any of them out fails to
 * deserialize. That serializer also builds objects without running this constructor, so these
 * defaults only apply to instances created in code.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class InvoiceSummaryReportInformation
    {
        public InvoiceSummaryReportInformation()
        {
            InvoiceId = Guid.Empty;
            ShipmentId = Guid.Empty;
            ShipmentItemId = Guid.Empty;
            InvoiceNumber = string.Empty;
            // InvoiceDate takes whatever DateHelper.Now() returns when the object is built, so it
            // is never the DateTime default of an unset value.
            InvoiceDate = DateHelper.Now();
            ContractId = Guid.Empty;
            ContractNumber = 0;
            BillToCompany = string.Empty;
            ShipToCompany = string.Empty;
            ContractDescription = string.Empty;
            InvoiceAmount = 0;
            ShipmentNumber = string.Empty;
            // DateShipped and VoidDate start as null, so report code must check HasValue before
            // reading Value.
            DateShipped = null;
            NetWeight = 0;
            ShipmentItemExtendedAmount = 0;
            DefaultUnitOfMeasure = string.Empty;
            ShipmentUnitOfMeasure = string.Empty;
            ShipmentNetWeight = 0;
            BookingNumber = string.Empty;
            ShipmentItemDescription = String.Empty;
            ShipmentItemGrossWeight = 0;
            ShipmentItemTareWeight = 0;
            ShipmentItemNetWeight = 0;
            MillItemGrossWeight = 0;
            MillItemTareWeight = 0;
            MillItemNetWeight = 0;
            ShipmentItemInvoiceUom = string.Empty;
            ShipmentItemPrice = 0;
            Currency = string.Empty;
            // CurrencyId is nullable but starts as Guid.Empty, not null, so a check for null alone
            // will not detect an unset currency.
            CurrencyId = Guid.Empty;
            ShipmentGrossWeight = 0;
            ShipmentTareWeight = 0;
            ShipmentUnitsPurchased = 0;
            InvoiceAdjustments = 0;
            InvoiceAdjustmentReason = string.Empty;
            InvoiceStatus = string.Empty;

            // Defaults to false. The class stores shipment item, shipment-level, shipment item
            // shipment and mill weights side by side and does not choose among them itself.
            IsMillWeightInvoice = false;
            ShipmentItemShipmentGrossWeight = 0;
            ShipmentItemShipmentTareWeight = 0;
            ShipmentItemShipmentNetWeight = 0;

            VoidDate = null;
            VoidedByUser = string.Empty;
            BillToId = Guid.Empty;
            
            YardId = Guid.Empty;
            YardName = string.Empty;
            // TransferDate is declared nullable but gets a value here, so it is null only when it
            // is explicitly set or received that way.
            TransferDate = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid InvoiceId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipmentId { get; set; }

        [DataMember(IsRequired = true)]
        public string InvoiceNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime InvoiceDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }

        /// <summary>
        /// A long that defaults to 0, so an unfilled object reports contract number 0 rather than
        /// null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long ContractNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string BillToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public string ContractDescription { get; set; }

        [DataMember(IsRequired = true)]
        public decimal InvoiceAmount { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipmentNumber { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ShipmentItemExtendedAmount { get; set; }

        /// <summary>
        /// The date/time the shipment was shipped.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DateShipped { get; set; }

        /// <summary>
        /// The default unit of weight. This would be clusters, kgs, etc.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string DefaultUnitOfMeasure { get; set; }

        /// <summary>
        /// The unit of weight from the shipment. This would be LT, WLT, NET, RLT, etc.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ShipmentUnitOfMeasure { get; set; }

        /// <summary>
        /// The net weight reported in the DefaultUnitOfMeasure
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ShipmentNetWeight { get; set; }

        /// <summary>
        /// The booking/order number the shipment was placed under.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipmentItemId { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipmentItemDescription { get; set; }

        /// <summary>
        /// The gross weight of the shipment item.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ShipmentItemGrossWeight { get; set; }

        /// <summary>
        /// The tare weight of the shipment item.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ShipmentItemTareWeight { get; set; }

        /// <summary>
        /// The net weight of the shipment item. NetWeight = GrossWeight - TareWeight
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ShipmentItemNetWeight { get; set; }

        /// <summary>
        /// The unit of measure to invoice the shipment item in.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ShipmentItemInvoiceUom { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ShipmentItemPrice { get; set; }

        /// <summary>
        /// The currency in which the shipment item is being invoiced.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Currency { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ShipmentGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ShipmentTareWeight { get; set; }


        [DataMember(IsRequired = true)]
        public decimal ShipmentUnitsPurchased { get; set; }

        [DataMember(IsRequired = true)]
        public decimal InvoiceAdjustments { get; set; }

        [DataMember(IsRequired = true)]
        public string InvoiceAdjustmentReason { get; set; }

        [DataMember(IsRequired = true)]
        public string InvoiceStatus { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsMillWeightInvoice { get; set; }

        /// <summary>
        /// This ShipmentItemShipment trio is a separate set from the ShipmentItem weights above.
        /// All of them default to 0, and this class derives neither set from the other.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ShipmentItemShipmentGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ShipmentItemShipmentTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ShipmentItemShipmentNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? VoidDate { get; set; }

        /// <summary>
        /// Starts as an empty string, while its companion VoidDate starts as null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string VoidedByUser { get; set; }

        [DataMember(IsRequired = true)]
        public Guid BillToId { get; set; }

        /// <summary>
        /// The mill weights are independent values like the others: gross, tare and net are each
        /// set by the caller and are not computed here.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal MillItemGrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal MillItemTareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal MillItemNetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? TransferDate
        {
            get;
            set;
        }

        /// <summary>
        /// The constructor does not assign this, so it is null until set.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string MillTicket { get; set; }
    }
}
