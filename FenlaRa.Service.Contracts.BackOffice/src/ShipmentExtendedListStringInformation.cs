using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A shipment load
    /// </summary>
    [DataContract(Name = "ShipmentExtendedListStringInformation")]
    public class ShipmentExtendedListStringInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ShipmentExtendedListStringInformation()
        {
            Id = Guid.Empty;
            ContractId = Guid.Empty;
            BillToCompanyId = Guid.Empty;
            BillToCompany = String.Empty;
            // Carrier is optional on a shipment: CarrierCompanyId and CarrierCompany start null,
            // not empty, so consumers must handle null here while the other text members start
            // empty.
            CarrierCompanyId = null;
            CarrierCompany = null;
            ShipToCompanyId = Guid.Empty;
            ShipToCompany = String.Empty;
            // ShipmentNumber is text here, unlike the Int64 on the tile shape, because every
            // column of this row comes back as literal text from the query.
            ShipmentNumber = string.Empty;
            DateShipped = string.Empty;
            PackListNumber = string.Empty;
            // Weights and amounts are strings, so they sort and compare as text, not as numbers; a
            // consumer needing arithmetic must parse them.
            ShipmentNetWeight = string.Empty;
            TotalExtendedAmount = string.Empty;
            MillNetWeight = string.Empty;
            InventoryCostSansThisAdjustment = string.Empty;
            // InvoiceNumber starts empty rather than null, so an uninvoiced row and a row whose
            // query gave an empty string look the same.
            InvoiceNumber = string.Empty;
            ShipmentStatus = string.Empty;
            BillToOrder = string.Empty;
            BillOfLading = string.Empty;
            TruckNumber = string.Empty;
            ShipToOrder = string.Empty;
            ContractDescription = string.Empty;
            ContractName = string.Empty;
            CarrierOrder = string.Empty;
            Driver = string.Empty;
            ContractNumber = string.Empty;
            // InternalShipmentNumber and BookingNumber are not set here and stay null until
            // filled, unlike the other text members; DateInFilter stays DateTime.MinValue.
            ContainerNumber = string.Empty;
        }

        /// <summary>
        /// Id of the shipment
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// ShipmentNumber used in reporting
        /// </summary>
        [DataMember(IsRequired = true)]
        public String ShipmentNumber { get; set; }

        /// <summary>
        /// Internal number visible on shipment screens
        /// </summary>
        [DataMember(IsRequired = true)]
        public String InternalShipmentNumber { get; set; }

        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public String DateShipped { get; set; }

        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public String PackListNumber { get; set; }

        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public String ShipmentNetWeight { get; set; }

        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public String TotalExtendedAmount { get; set; }

        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public String MillNetWeight { get; set; }

        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public String InventoryCostSansThisAdjustment { get; set; }

        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public String InvoiceNumber { get; set; }

        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public String ShipmentStatus { get; set; }

        /// <summary>
        /// BillTo (Customer) Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid BillToCompanyId { get; set; }

        /// <summary>
        /// BillTo (Customer) Concatenated Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public String BillToCompany { get; set; }

        /// <summary>
        /// Carrier (Customer) Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CarrierCompanyId { get; set; }

        /// <summary>
        /// Carrier (Customer) Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CarrierCompany { get; set; }

        /// <summary>
        /// ShipTo Company Id
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ShipToCompanyId { get; set; }

        /// <summary>
        /// ShipTo Company Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public String ShipToCompany { get; set; }

        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public String BillToOrder { get; set; }

        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public String BillOfLading { get; set; }

        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public String TruckNumber { get; set; }

        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public String ShipToOrder { get; set; }

        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ContractName { get; set; }
        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ContractDescription { get; set; }
        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CarrierOrder { get; set; }
        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Driver { get; set; }
        /// <summary>
        /// In string format because of the column literalization in the query
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ContractNumber { get; set; }

        /// <summary>
        /// ContractId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }

        /// <summary>
        /// BookingNumber
        /// </summary>
        [DataMember(IsRequired = true)]
        public String BookingNumber { get; set; }

        /// <summary>
        /// When pulled by date filter, this will be the date order
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateInFilter { get; set; }

        /// <summary>
        /// Container Number
        /// </summary>
        [DataMember(IsRequired = true)]
        public String ContainerNumber { get; set; }
    }
}
