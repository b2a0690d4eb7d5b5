using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    ///   Sent an optimized list of information for a shipment not including many related entities such as departing yard and contract information.
    /// </summary>
    [DataContract]
    public class ShipmentExtendedListInformation
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="ShipmentExtendedListInformation" /> class.
        /// </summary>
        public ShipmentExtendedListInformation()
        {
            // This is a wider list row carrying company, order and transport text, so filter
            // screens can work without loading full headers. Ids start empty because rows come
            // from existing shipments.
            Id = Guid.Empty;
            YardId = Guid.Empty;
            ContractId = Guid.Empty;
            BillToCompanyId = Guid.Empty;
            BillToCompany = string.Empty;
            // The carrier is optional: its id and name both start null. Bill-to and ship-to
            // instead start as Guid.Empty and an empty string, so null checks apply only to the
            // carrier.
            CarrierCompanyId = null;
            CarrierCompany = null;
            ShipToCompanyId = Guid.Empty;
            ShipToCompany = string.Empty;
            ShipmentNumber = 0;
            DateShipped = null;
            PackListNumber = null;
            ShipmentNetWeight = decimal.Zero;
            TotalExtendedAmount = decimal.Zero;
            MillNetWeight = decimal.Zero;
            // This is the inventory cost that leaves out the current adjustment, with zero as the
            // default when nothing is supplied.
            InventoryCostSansThisAdjustment = decimal.Zero;
            InvoiceNumber = null;
            ShipmentStatus = 0;
            BillToOrder = string.Empty;
            BillOfLading = string.Empty;
            TruckNumber = string.Empty;
            ShipToOrder = string.Empty;
            ContractDescription = string.Empty;
            ContractName = string.Empty;
            CarrierOrder = string.Empty;
            Driver = string.Empty;
            ContractNumber = 0;
            InternalShipmentNumber = string.Empty;
            // DateCreated is given a constructor default, but DateInFilter is not. DateInFilter
            // stays at DateTime.MinValue unless the query sets it, so filters that compare on it
            // must have it filled.
            DateCreated = DateHelper.Now();
            // BookingNumber is not set here and starts null, unlike ContainerNumber and the other
            // strings. Display code should allow for a null booking number.
            ContainerNumber = string.Empty;
        }

        /// <summary>
        ///   Gets or sets the id of the shipment.
        /// </summary>
        /// <value>The id.</value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        ///   Gets or sets the yard id of the shipment.
        /// </summary>
        /// <value>The id.</value>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        ///   Gets or sets the shipment number.
        /// </summary>
        /// <value>The shipment number.</value>
        [DataMember(IsRequired = true)]
        public long ShipmentNumber { get; set; }

        /// <summary>
        ///   Gets or sets the date shipped.
        /// </summary>
        /// <value>The date shipped.</value>
        [DataMember(IsRequired = true)]
        public DateTime? DateShipped { get; set; }

        /// <summary>
        ///   Gets or sets the pack list number.
        /// </summary>
        /// <value>The pack list number.</value>
        [DataMember(IsRequired = true)]
        public long? PackListNumber { get; set; }

        /// <summary>
        ///   Gets or sets the shipment net weight.
        /// </summary>
        /// <value>The shipment net weight.</value>
        [DataMember(IsRequired = true)]
        public decimal ShipmentNetWeight { get; set; }

        /// <summary>
        ///   Gets or sets the total extended amount.
        /// </summary>
        /// <value>The total extended amount.</value>
        [DataMember(IsRequired = true)]
        public decimal TotalExtendedAmount { get; set; }

        /// <summary>
        ///   Gets or sets the mill net weight.
        /// </summary>
        /// <value>The mill net weight.</value>
        [DataMember(IsRequired = true)]
        public decimal MillNetWeight { get; set; }

        /// <summary>
        ///   Gets or sets the inventory cost without this adjustment.
        /// </summary>
        /// <value>The inventory cost sans this adjustment.</value>
        [DataMember(IsRequired = true)]
        public decimal InventoryCostSansThisAdjustment { get; set; }

        /// <summary>
        ///   Gets or sets the invoice number.
        /// </summary>
        /// <value>The invoice number.</value>
        [DataMember(IsRequired = true)]
        public long? InvoiceNumber { get; set; }

        /// <summary>
        ///   Gets or sets the shipment status.
        /// </summary>
        /// <value>The shipment status.</value>
        [DataMember(IsRequired = true)]
        public int ShipmentStatus { get; set; }

        /// <summary>
        ///   Gets or sets the bill to company id of the shipment.
        /// </summary>
        /// <value>The id.</value>
        [DataMember(IsRequired = true)]
        public Guid BillToCompanyId { get; set; }

        /// <summary>
        ///   Gets or sets the bill to company.
        /// </summary>
        /// <value>The bill to company.</value>
        [DataMember(IsRequired = true)]
        public string BillToCompany { get; set; }

        /// <summary>
        ///   Gets or sets the carrier company id of the shipment.
        /// </summary>
        /// <value>The id.</value>
        [DataMember(IsRequired = true)]
        public Guid? CarrierCompanyId { get; set; }

        /// <summary>
        ///   Gets or sets the carrier company.
        /// </summary>
        /// <value>The carrier company.</value>
        [DataMember(IsRequired = true)]
        public string CarrierCompany { get; set; }

        /// <summary>
        ///   Gets or sets the ship to company id of the shipment.
        /// </summary>
        /// <value>The id.</value>
        [DataMember(IsRequired = true)]
        public Guid ShipToCompanyId { get; set; }

        /// <summary>
        ///   Gets or sets the ship to company.
        /// </summary>
        /// <value>The ship to company.</value>
        [DataMember(IsRequired = true)]
        public string ShipToCompany { get; set; }

        /// <summary>
        ///   Gets or sets the bill to order.
        /// </summary>
        /// <value>The bill to order.</value>
        [DataMember(IsRequired = true)]
        public string BillToOrder { get; set; }

        /// <summary>
        ///   Gets or sets the bill of lading.
        /// </summary>
        /// <value>The bill of lading.</value>
        [DataMember(IsRequired = true)]
        public string BillOfLading { get; set; }

        /// <summary>
        ///   Gets or sets the truck number.
        /// </summary>
        /// <value>The truck number.</value>
        [DataMember(IsRequired = true)]
        public string TruckNumber { get; set; }

        /// <summary>
        ///   Gets or sets the ship to order.
        /// </summary>
        /// <value>The ship to order.</value>
        [DataMember(IsRequired = true)]
        public string ShipToOrder { get; set; }

        /// <summary>
        ///   Gets or sets the name of the contract.
        /// </summary>
        /// <value>The name of the contract.</value>
        [DataMember(IsRequired = true)]
        public string ContractName { get; set; }

        /// <summary>
        ///   Gets or sets the description of the contract.
        /// </summary>
        /// <value>The description of the contract.</value>
        [DataMember(IsRequired = true)]
        public string ContractDescription { get; set; }

        /// <summary>
        ///   Gets or sets the carrier order.
        /// </summary>
        /// <value>The carrier order.</value>
        [DataMember(IsRequired = true)]
        public string CarrierOrder { get; set; }

        /// <summary>
        ///   Gets or sets the driver.
        /// </summary>
        /// <value>The driver.</value>
        [DataMember(IsRequired = true)]
        public string Driver { get; set; }

        /// <summary>
        ///   Gets or sets the contract number.
        /// </summary>
        /// <value>The contract number.</value>
        [DataMember(IsRequired = true)]
        public long ContractNumber { get; set; }

        /// <summary>
        ///   Gets or sets the contract id.
        /// </summary>
        /// <value>The contract id.</value>
        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }

        /// <summary>
        ///   Gets or sets the DateCreated used for filter usage.
        /// </summary>
        /// <value>The date used for filtering.</value>
        [DataMember(IsRequired = true)]
        public DateTime DateInFilter { get; set; }

        /// <summary>
        ///   Gets or sets the internal shipment number.
        /// </summary>
        /// <value>The internal shipment number.</value>
        [DataMember(IsRequired = true)]
        public string InternalShipmentNumber { get; set; }

        /// <summary>
        ///   Gets or sets the booking number.
        /// </summary>
        /// <value>The booking number.</value>
        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }

        /// <summary>
        ///   Gets or sets the DateCreated.
        /// </summary>
        /// <value>The date created.</value>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        ///   Gets or sets the container number.
        /// </summary>
        /// <value>The container number.</value>
        [DataMember(IsRequired = true)]
        public string ContainerNumber { get; set; }
    }
}
