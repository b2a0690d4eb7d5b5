using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Summary description for PurchaseOrderListInformation
    /// </summary>
    public class PurchaseOrderListInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PurchaseOrderListInformation()
        {
            // This list record carries display names (Customer, Yard, Carrier, SellTo) alongside
            // their ids. Callers can show a row without a second lookup, but the names must be
            // kept in step with the ids.
            Id = Guid.Empty;
            CustomerId = Guid.Empty;
            Customer = string.Empty;
            YardId = Guid.Empty;
            Yard = string.Empty;
            Description = string.Empty;
            OrderNumber = 0;
            BeginDate = null;
            EndDate = null;
            IsFinished = false;
            AllowAddMaterials = false;
            // Items starts as an empty list, so a row with no lines can still be looped over.
            Items = new List<PurchaseOrderItemInformation>();
            // CarrierId and SellToId are nullable and start null, while their name fields start
            // empty. An unset party shows as a blank name.
            CarrierId = null;
            Carrier = string.Empty;
            SellToId = null;
            SellTo = string.Empty;
            // Commodities is not set here, so it starts null rather than empty. Check for null
            // before reading it.
            Notes = string.Empty;
        }

        /// <summary>
        /// Gets or sets Id
        /// </summary>
        [DataMember(IsRequired = true)]public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets CustomerId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets Customer
        /// </summary>
        [DataMember(IsRequired = true)]public string Customer { get; set; }

        /// <summary>
        /// Gets or sets YardId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets Yard
        /// </summary>
        [DataMember(IsRequired = true)]public string Yard { get; set; }

        /// <summary>
        /// Gets or sets Description
        /// </summary>
        [DataMember(IsRequired = true)]public string Description { get; set; }

        /// <summary>
        /// Gets or sets OrderNumber
        /// </summary>
        [DataMember(IsRequired = true)]public long OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets BeginDate
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime? BeginDate { get; set; }

        /// <summary>
        /// Gets or sets EndDate
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets IsFinished
        /// </summary>
        [DataMember(IsRequired = true)]public bool IsFinished { get; set; }

        /// <summary>
        /// Gets or sets AllowAddMaterials
        /// </summary>
        [DataMember(IsRequired = true)]public bool AllowAddMaterials { get; set; }

        /// <summary>
        /// Gets or sets Commodities
        /// </summary>
        [DataMember(IsRequired = true)]public string Commodities { get; set; }

        /// <summary>
        /// Gets or sets Items
        /// </summary>
        [DataMember(IsRequired = true)]public List<PurchaseOrderItemInformation> Items { get; set; }

        /// <summary>
        /// Gets or sets SellToId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid? SellToId { get; set; }

        /// <summary>
        /// Gets or sets SellTo
        /// </summary>
        [DataMember(IsRequired = true)]public string SellTo { get; set; }

        /// <summary>
        /// Gets or sets CarrierId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid? CarrierId { get; set; }

        /// <summary>
        /// Gets or sets Carrier
        /// </summary>
        [DataMember(IsRequired = true)]public string Carrier { get; set; }

        /// <summary>
        /// Gets or sets Notes
        /// </summary>
        [DataMember(IsRequired = true)]public string Notes { get; set; }
    }
}
