/*
 * Holds one row of a shipment brokerage profitability report, joining a yard, a ticket item with
 * its inventory and customer, a pack, and a shipment item with its bill-to and ship-to parties and
 * order numbers. It is a plain data contract: every member is a settable property marked
 * IsRequired, nothing is computed from anything else, and the constructor only gives each member a
 * neutral starting value. DataContractSerializer builds objects without calling constructors, so
 * those defaults apply only to rows created in code.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ReportShimpentBrokerageProfitabilityInformation
    {
        public ReportShimpentBrokerageProfitabilityInformation()
        {
            // Guids start as Guid.Empty and strings as string.Empty, so an unfilled row carries
            // empty values rather than nulls for these members.
            YardId = Guid.Empty;
            YardName = string.Empty;
            ShipmentId = Guid.Empty;
            TicketInventoryId = Guid.Empty;
            TicketInventoryItemDescription = string.Empty;
            ShipmentInventoryId = Guid.Empty;
            ShipmentInventoryDescription = string.Empty;
            TicketHeadId = Guid.Empty;
            TicketNumber = 0;
            CustomerId = Guid.Empty;
            CustomerCompanyName = string.Empty;
            IsLoose = false;
            PackId = Guid.Empty;
            PackNumber = string.Empty;
            // The decimal defaults are written 0.0M, which keeps one decimal place, so an
            // untouched amount prints as 0.0 rather than 0; the value still compares equal to
            // zero.
            PackGross = 0.0M;
            PackTare = 0.0M;
            // PackNet is not derived from PackGross and PackTare: a pack with gross 1200 and tare
            // 200 keeps whatever PackNet the producer set, and nothing here yields 1000.
            PackNet = 0.0M;
            TicketItemCost = 0.0M;
            TicketItemId = Guid.Empty;
            TicketItemNet = 0.0M;
            PackSalesPrice = 0.0M;
            ShipmentItemGross = 0.0M;
            ShipmentItemTare = 0.0M;
            ShipmentItemNet = 0.0M;
            ShipmentItemPrice = 0.0M;
            // ShipmentItemExtendedAmount and ShipmentTotalExtendedAmount are likewise stored as
            // given and are not computed from ShipmentItemPrice and ShipmentItemNet.
            ShipmentItemExtendedAmount = 0.0M;
            ShipmentTotalCost = 0.0M;
            ShipmentTotalExtendedAmount = 0.0M;
            BillToCustomerId = Guid.Empty;
            ShipToCustomerId = Guid.Empty;
            ShipmentNumber = string.Empty;
            BillToOrderNumber = string.Empty;
            ShipToOrderNumber = string.Empty;
            BookingNumber = string.Empty;
            ShipToCompany = string.Empty;
            BillToCompany = string.Empty;
            this.ShipmentStatus = string.Empty;
            ShipmentItemPriceUom = string.Empty;
            // PackListHeadId is nullable but starts holding Guid.Empty, not null, so HasValue is
            // true on a new row; it becomes null only when set or received as null.
            PackListHeadId = new Guid?(Guid.Empty);
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketInventoryId {get;set;}
        [DataMember(IsRequired = true)]
        public string TicketInventoryItemDescription {get;set;}
        [DataMember(IsRequired = true)]
        public Guid ShipmentInventoryId {get;set;}
        [DataMember(IsRequired = true)]
        public string ShipmentInventoryDescription {get;set;}
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId {get;set;}
        [DataMember(IsRequired = true)]
        public long TicketNumber {get;set;}
        [DataMember(IsRequired = true)]
        public Guid CustomerId {get;set;}
        [DataMember(IsRequired = true)]
        public string CustomerCompanyName {get;set;}
        [DataMember(IsRequired = true)]
        public bool IsLoose { get; set; }
        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }
        [DataMember(IsRequired = true)]
        public string PackNumber { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PackGross { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PackTare { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PackNet { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TicketItemCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PackSalesPrice { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShipmentItemPrice { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShipmentTotalCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShipmentTotalExtendedAmount { get; set; }
        [DataMember(IsRequired = true)]
        public Guid BillToCustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ShipToCustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipmentNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string BillToOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TicketItemNet { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipToCompany { get; set; }
        [DataMember(IsRequired = true)]
        public string BillToCompany { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ShipmentId { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipmentStatus { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShipmentItemGross { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShipmentItemTare { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShipmentItemNet { get; set; }
        [DataMember(IsRequired = true)]
        public string ShipmentItemPriceUom { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShipmentItemExtendedAmount { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? PackListHeadId { get; set; }
    }
}
