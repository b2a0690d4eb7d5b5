using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Summary description for PurchaseOrderItemInformation
    /// </summary>
    public class PurchaseOrderItemInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PurchaseOrderItemInformation()
        {
            // Each item points back to its head through PurchaseOrderHeadId. It stays Guid.Empty
            // until the caller links it.
            Id = Guid.Empty;
            PurchaseOrderHeadId = Guid.Empty;
            CommodityId = Guid.Empty;
            UnitOfMeasureId = Guid.Empty;
            UnitOfMeasure = string.Empty;
            PrintDescription = string.Empty;
            ButtonDescription = string.Empty;
            // Price, ExtendedAmount and OrderWeight start at zero. This class does not compute
            // ExtendedAmount, so it is only as correct as whoever sets it.
            Price = 0.00M;
            ExtendedAmount = 0.00M;
            OrderWeight = 0;
            DateCreated = DateHelper.Now();
            // WeightUsed is not set here and starts at the decimal default of zero. Sequence 0
            // gives no ordering among lines until it is assigned.
            Sequence = 0;
        }

        /// <summary>
        /// Gets or sets Id
        /// </summary>
        [DataMember(IsRequired = true)]public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets PurchaseOrderHeadId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid PurchaseOrderHeadId { get; set; }

        /// <summary>
        /// Gets or sets CommodityId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid CommodityId { get; set; }

        /// <summary>
        /// Gets or sets UnitOfMeasureId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid UnitOfMeasureId { get; set; }

        /// <summary>
        /// Gets or sets UnitOfMeasure
        /// </summary>
        [DataMember(IsRequired = true)]public string UnitOfMeasure { get; set; }


        /// <summary>
        /// Gets or sets PrintDescription
        /// </summary>
        [DataMember(IsRequired = true)]public string PrintDescription { get; set; }

        /// <summary>
        /// Gets or sets ButtonDescription
        /// </summary>
        [DataMember(IsRequired = true)]public string ButtonDescription { get; set; }

        /// <summary>
        /// Gets or sets Price
        /// </summary>
        [DataMember(IsRequired = true)]public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets ExtendedAmount
        /// </summary>
        [DataMember(IsRequired = true)]public decimal ExtendedAmount { get; set; }

        /// <summary>
        /// Gets or sets OrderWeight
        /// </summary>
        [DataMember(IsRequired = true)]public decimal OrderWeight { get; set; }

        /// <summary>
        /// Gets or sets WeightUsed
        /// </summary>
        [DataMember(IsRequired = true)]public decimal WeightUsed { get; set; }

        /// <summary>
        /// Gets or sets DateCreated
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime DateCreated { get; set; }

        /// <summary>
        /// Sequence
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
    }
}
