using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    ///   Sent an optimized list of information for a shipment not including many related entities such as departing yard and contract information.
    /// </summary>
    [DataContract]
    public class ShipmentListInformation
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="ShipmentListInformation" /> class.
        /// </summary>
        public ShipmentListInformation()
        {
            // List rows start with Guid.Empty rather than a new Guid, since they are filled from
            // existing shipments and never saved as new records.
            Id = Guid.Empty;
            ShipmentNumber = 0;
            DateShipped = null;
            PackListNumber = null;
            ShipmentNetWeight = decimal.Zero;
            TotalExtendedAmount = decimal.Zero;
            MillNetWeight = decimal.Zero;
            // Materials starts as an empty List<string>, but the property is typed
            // IEnumerable<string>. Callers should treat it as read-only rather than casting and
            // adding to it.
            Materials = new List<string>();
            // This is the inventory cost that leaves out the current adjustment, carried so list
            // screens can show it without loading the items. It defaults to zero.
            InventoryCostSansThisAdjustment = decimal.Zero;
            InvoiceNumber = null;
            ShipmentStatus = 0;
            InvoiceHeadId = null;
            ShipTo = string.Empty;
            // DateCreated gets the current time as a placeholder and should be overwritten by the
            // loaded shipment's date.
            DateCreated = DateHelper.Now();
            ShipmentGrossWeight = decimal.Zero;
            ShipmentTareWeight = decimal.Zero;
            ContainerNumber = string.Empty;
            // Unlike the other contracts, the unit of measure here defaults to "LB", so a row
            // without an explicit unit shows as pounds.
            UnitOfMeasure = "LB";
            SealNumber = string.Empty;
            BookingNumber = string.Empty;
            BookingId = null;
            JpeggerPicturesSent = false;
            JpeggerFetchSent = false;
            // Zero and Guid.Empty mean no contract has been loaded into this row.
            ContractNumber = 0;
            ContractId = Guid.Empty;
            CustomerNumber = string.Empty;
            InternalShipmentNumber = string.Empty;
            CustomerName = string.Empty;
            ContractDescription = string.Empty;
        }

        /// <summary>
        ///   Gets or sets the id of the shipment.
        /// </summary>
        /// <value>The id.</value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        ///   Gets or sets the contract Id of the shipment.
        /// </summary>
        /// <value>The Contract Id.</value>
        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }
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
        ///   Gets or sets the materials.
        /// </summary>
        /// <value>The materials list.</value>
        [DataMember(IsRequired = true)]
        public IEnumerable<String> Materials { get; set; }
        /// <summary>
        ///   Gets or sets the invoice head id.
        /// </summary>
        /// <value>The invoice head id.</value>
        [DataMember(IsRequired = true)]
        public Guid? InvoiceHeadId { get; set; }
        /// <summary>
        ///   Gets or sets the ship to address.
        /// </summary>
        /// <value>The ship to address.</value>
        [DataMember(IsRequired = true)]
        public string ShipTo { get; set; }
        /// <summary>
        ///   Gets or sets the shipment gross weight.
        /// </summary>
        /// <value>The shipment gross weight.</value>
        [DataMember(IsRequired = true)]
        public decimal ShipmentGrossWeight { get; set; }
        /// <summary>
        ///   Gets or sets the shipment tare weight.
        /// </summary>
        /// <value>The shipment tare weight.</value>
        [DataMember(IsRequired = true)]
        public decimal ShipmentTareWeight { get; set; }
        /// <summary>
        ///   Gets or sets the date created.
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
        /// <summary>
        ///   Gets or sets the unit of measure.
        /// </summary>
        /// <value>The unit of measure.</value>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        /// <summary>
        ///   Gets or sets whether or not the pictures were sent to jeppger...
        /// </summary>
        /// <value>The jepgger pictures sent flag.</value>
        [DataMember(IsRequired = true)]
        public bool JpeggerPicturesSent { get; set; }
        /// <summary>
        ///   Gets or sets the seal number.
        /// </summary>
        /// <value>The seal number.</value>
        [DataMember(IsRequired = true)]
        public string SealNumber { get; set; }
        /// <summary>
        ///   Gets or sets the booking number.
        /// </summary>
        /// <value>The booking number.</value>
        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }
        /// <summary>
        ///   Gets or sets the booking id.
        /// </summary>
        /// <value>The booking id.</value>
        [DataMember(IsRequired = true)]
        public Guid? BookingId { get; set; }
        /// <summary>
        /// Sets or sets whether or not the images were sent to jeppger on fetch
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool JpeggerFetchSent { get; set; }

        /// <summary>
        ///   Gets or sets the contract number.
        /// </summary>
        /// <value>The contract number.</value>
        [DataMember(IsRequired = true)]
        public long ContractNumber { get; set; }

        /// <summary>
        ///   Gets or sets the customer number.
        /// </summary>
        /// <value>The customer number.</value>
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        /// <summary>
        ///   Gets or sets the internal shipment number for user consumption.
        /// </summary>
        /// <value>The internal shipment number.</value>
        [DataMember(IsRequired = true)]
        public string InternalShipmentNumber { get; set; }

        /// <summary>
        ///   Gets or sets the name of the customer.
        /// </summary>
        /// <value>The name of the customer.</value>
        [DataMember(IsRequired = true)]
        public string CustomerName { get; set; }
        /// <summary>
        ///   Gets or sets the name of the contract's description.
        /// </summary>
        /// <value>The description of the contract.</value>
        [DataMember(IsRequired = true)]
        public string ContractDescription { get; set; }
    }
}
