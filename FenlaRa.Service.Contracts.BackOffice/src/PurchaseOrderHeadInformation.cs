using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Summary description for PurchaseOrderHeadInformation
    /// </summary>
    public class PurchaseOrderHeadInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PurchaseOrderHeadInformation()
        {
            // Every Guid starts as Guid.Empty, so a record built in code that was never filled in
            // can be told apart by its empty ids. These defaults apply only to objects created
            // with this constructor, because WCF's DataContractSerializer does not run it when it
            // deserializes.
            Id = Guid.Empty;
            CustomerId = Guid.Empty;
            YardId = Guid.Empty;
            CreatedByUserId = Guid.Empty;
            Description = string.Empty;
            OrderNumber = 0;
            // DateCreated and LastModified each take their own DateHelper.Now() call. They are not
            // guaranteed to hold the same value.
            DateCreated = DateHelper.Now();
            // A null BeginDate or EndDate means the date is unset. No date range is assumed.
            BeginDate = null;
            EndDate = null;
            IsFinished = false;
            AllowAddMaterials = false;
            // Status starts at 0. The meaning of each value is not defined in this class.
            Status = 0;
            // Items starts as an empty list rather than null, so callers can add lines or loop
            // over it without a null check.
            Items = new List<PurchaseOrderItemInformation>();
            CreatedBy = string.Empty;
            Notes = string.Empty;
            PrintNotes = false;
            CustomerOrderNumber = string.Empty;
            ShipToOrderNumber = string.Empty;
            LastModified = DateHelper.Now();
            // CarrierId and SellToId are nullable and start null, meaning there is no carrier or
            // sell-to party. VoidDate, VoidedByUserId and VoidReason are not set here, so they
            // also start null until the order is voided.
            CarrierId = null;
            SellToId = null;
        }

        /// <summary>
        /// Gets or sets Id
        /// </summary>
        [DataMember(IsRequired=true)]public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets CustomerId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets YardId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets CreatedByUserId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid CreatedByUserId { get; set; }

        /// <summary>
        /// Gets or sets Description
        /// </summary>
        [DataMember(IsRequired = true)]public string Description { get; set; }

        /// <summary>
        /// Gets or sets OrderNumber
        /// </summary>
        [DataMember(IsRequired = true)]public long OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets DateCreated
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets IsFinished
        /// </summary>
        [DataMember(IsRequired = true)]public bool IsFinished { get; set; }

        /// <summary>
        /// Gets or sets AllowAddMaterials
        /// </summary>
        [DataMember(IsRequired = true)]public bool AllowAddMaterials { get; set; }

        /// <summary>
        /// Gets or sets BeginDate
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime? BeginDate { get; set; }

        /// <summary>
        /// Gets or sets EndDate
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets Status
        /// </summary>
        [DataMember(IsRequired = true)]public int Status { get; set; }

        /// <summary>
        /// Gets or sets Items
        /// </summary>
        [DataMember(IsRequired = true)]public List<PurchaseOrderItemInformation> Items { get; set; }

        /// <summary>
        /// Gets or sets VoidDate
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime? VoidDate { get; set; }

        /// <summary>
        /// Gets or sets VoidedByUserId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid? VoidedByUserId { get; set; }

        /// <summary>
        /// Gets or sets VoidReason
        /// </summary>
        [DataMember(IsRequired = true)]public VoidReasonInformation VoidReason { get; set; }

        /// <summary>
        /// Gets or sets CreatedBy
        /// </summary>
        [DataMember(IsRequired = true)]public string CreatedBy { get; set; }

        /// <summary>
        /// Gets or sets Notes
        /// </summary>
        [DataMember(IsRequired = true)]public string Notes { get; set; }

        /// <summary>
        /// Gets or sets PrintNotes
        /// </summary>
        [DataMember(IsRequired = true)]public bool PrintNotes { get; set; }

        /// <summary>
        /// Gets or sets CustomerOrderNumber
        /// </summary>
        [DataMember(IsRequired = true)]public string CustomerOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets ShipToOrderNumber
        /// </summary>
        [DataMember(IsRequired = true)]public string ShipToOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets LastModified
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime LastModified { get; set; }

        /// <summary>
        /// Gets or sets CarrierId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid? CarrierId { get; set; }

        /// <summary>
        /// Gets or sets SellToId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid? SellToId { get; set; }
    }
}
