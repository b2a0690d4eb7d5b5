using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Summary description for PurchaseOrderStatusReportInformation
    /// </summary>
    public class PurchaseOrderStatusReportInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PurchaseOrderStatusReportInformation()
        {
            // One status row covers one purchase order item. Head fields such as OrderNumber and
            // CustomerName repeat on every row for the same order, and PurchaseOrderItemId
            // together with Sequence identifies the line.
            YardId = Guid.Empty;
            YardName = string.Empty;
            CustomerId = Guid.Empty;
            CustomerNumber = string.Empty;
            CustomerName = string.Empty;
            PurchaseOrderHeadId = Guid.Empty;
            PurchaseOrderItemId = Guid.Empty;
            OrderNumber = 0;
            Sequence = 0;
            OrderDescription = string.Empty;
            CustomerOrderNumber = string.Empty;
            ShipToOrderNumber = string.Empty;
            IsFinished = false;
            DateCreated = DateHelper.Now();
            // Unlike the other records, EndDate here starts with the current value of
            // DateHelper.Now() instead of null, even though the property is nullable. A null only
            // appears if a caller sets it.
            EndDate = DateHelper.Now();
            CommodityId = Guid.Empty;
            CommodityDescription = string.Empty;
            CommodityCode = string.Empty;
            Price = 0.00M;
            // POUnitOfMeasure is the order line's unit. Ticket detail rows carry their own
            // TicketUOM, which may differ.
            POUnitOfMeasureId = Guid.Empty;
            POUnitOfMeasure = string.Empty;
            // OrderWeight, WeightUsed and ExtendedAmount start at zero and are not derived here.
            // For example, OrderWeight 10000 with WeightUsed 2500 leaves 7500, but only if the
            // caller computes that.
            OrderWeight = 0.00M;
            WeightUsed = 0.00M;
            // DetailInformation is not initialized, so it starts null. It is also the only member
            // without IsRequired, so it may be absent on the wire.
            ExtendedAmount = 0.00M;
        }

        /// <summary>
        /// Gets or sets YardId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets YardName
        /// </summary>
        [DataMember(IsRequired = true)]public string YardName { get; set; }

        /// <summary>
        /// Gets or sets CustomerId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets CustomerNumber
        /// </summary>
        [DataMember(IsRequired = true)]public string CustomerNumber { get; set; }

        /// <summary>
        /// Gets or sets CustomerName
        /// </summary>
        [DataMember(IsRequired = true)]public string CustomerName { get; set; }

        /// <summary>
        /// Gets or sets PurchaseOrderHeadId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid PurchaseOrderHeadId { get; set; }

        /// <summary>
        /// Gets or sets PurchaseOrderItemId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid PurchaseOrderItemId { get; set; }

        /// <summary>
        /// Gets or sets OrderNumber
        /// </summary>
        [DataMember(IsRequired = true)]public long OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets Sequence
        /// </summary>
        [DataMember(IsRequired = true)]public int Sequence { get; set; }

        /// <summary>
        /// Gets or sets OrderDescription
        /// </summary>
        [DataMember(IsRequired = true)]public string OrderDescription { get; set; }

        /// <summary>
        /// Gets or sets CustomerOrderNumber
        /// </summary>
        [DataMember(IsRequired = true)]public string CustomerOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets ShipToOrderNumber
        /// </summary>
        [DataMember(IsRequired = true)]public string ShipToOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets IsFinished
        /// </summary>
        [DataMember(IsRequired = true)]public bool IsFinished { get; set; }

        /// <summary>
        /// Gets or sets DateCreated
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets EndDate
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime? EndDate { get; set; }
        
        /// <summary>
        /// Gets or sets CommodityId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid CommodityId { get; set; }

        /// <summary>
        /// Gets or sets CommodityDescription
        /// </summary>
        [DataMember(IsRequired = true)]public string CommodityDescription { get; set; }

        /// <summary>
        /// Gets or sets CommodityCode
        /// </summary>
        [DataMember(IsRequired = true)]public string CommodityCode { get; set; }

        /// <summary>
        /// Gets or sets Price
        /// </summary>
        [DataMember(IsRequired = true)]public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets POUnitOfMeasureId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid POUnitOfMeasureId { get; set; }

        /// <summary>
        /// Gets or sets POUnitOfMeasure
        /// </summary>
        [DataMember(IsRequired = true)]public string POUnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets OrderWeight
        /// </summary>
        [DataMember(IsRequired = true)]public decimal OrderWeight { get; set; }

        /// <summary>
        /// Gets or sets WeightUsed
        /// </summary>
        [DataMember(IsRequired = true)]public decimal WeightUsed { get; set; }

        /// <summary>
        /// Gets or sets ExtendedAmount
        /// </summary>
        [DataMember(IsRequired = true)]public decimal ExtendedAmount { get; set; }

        /// <summary>
        /// Gets or sets DetailInformation
        /// </summary>
        [DataMember]public List<PurchaseOrderStatusDetailInformation> DetailInformation { get; set; }
    }
}
