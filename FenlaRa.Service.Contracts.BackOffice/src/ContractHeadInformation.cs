using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Class for containing a contract
    /// </summary>
    [DataContract]
    public class ContractHeadInformation
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public ContractHeadInformation()
        {
            // The contract gets a fresh id at once, and both customer objects are built empty so
            // nested serialization never meets null.
            Id = Guid.NewGuid();
            BillTo = new BasicCustomerInformation();
            // BillToId and ShipToId start as Guid.Empty and are kept apart from the nested BillTo
            // and ShipTo objects. Nothing here keeps them in step.
            BillToId = Guid.Empty;
            BillToAddressId = null;
            ShipToAddressId = null;
            ShipTo = new BasicCustomerInformation();
            ShipToId = Guid.Empty;
            PaymentTermsId = Guid.Empty;
            YardId = Guid.Empty;
            CreatedByUserId = Guid.Empty;
            UnitOfMeasureId = Guid.Empty;
            // All optional lookups start null, which means "not chosen". The required Guid lookups
            // start as Guid.Empty instead.
            CarrierId = null;
            TraderUdlvId = null;
            FreightOnBoardUdlvId = null;
            BillOfLadingNameUdlvId = null;
            FreightTermsUdlvId = null;
            ShipViaUdlvId = null;
            ContractTypeBasedOnCommodityUdlvId = null;
            DateCreated = DateHelper.Now();
            BeginDate = null;
            EndDate = null;
            // Status and ContractNumber start at 0 until the server assigns them.
            ContractStatus = 0;
            IsFinished = false;
            ContractNumber = 0;
            ShipToOrderNumber = string.Empty;
            ShipToContact = string.Empty;
            ShipToCarrier = string.Empty;
            BillToContact = string.Empty;
            BillToOrderNumber = string.Empty;
            BookingNumber = string.Empty;
            InvoiceOnMillOn = false;
            BillToIsRelatedCompany = false;
            BillToExportShipmentsOn = false;
            IsBillable = false;
            TotalOrderWeight = 0;
            UnitOfMeasure = string.Empty;
            ContractDescription = string.Empty;
            InvoicePrinted = false;
            InvoiceHeadId = null;
            BillOfLadingName = string.Empty;
            // VoidDate, VoidedByUserId and VoidReason all start null until the contract is voided.
            VoidDate = null;
            VoidedByUserId = null;
            VoidReason = null;
            AllowAddMaterials = false;
            ShipmentType = 0;
            InventoryTagPrintOption = 0;
            // The notes, items and freight-rate lists start empty rather than null, so callers can
            // add to them directly.
            ContractNotes = new List<ContractNotesInformation>();
            ContractItems = new List<ContractItemInformation>();
            FreightRates = new List<FreightRateExpandedInformation>();
            EmailAtClose = false;
            // A min and max of 0 are the starting values for the shipment weight limits.
            MaxShipmentWeight = 0;
            MinShipmentWeight = 0;
            AutoCreateFreight = false;
            CurrencyId = Guid.Empty;
            InternationalExport = false;
        }

        #region Properties
        /// <summary>
        /// The id of the contract
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }

        // Bill To Company details
        
        /// <summary>
        /// The BasicCustomerInformation of the bill to customer
        /// </summary>
        [DataMember(IsRequired = true)]
        public BasicCustomerInformation BillTo { get; set; }
        
        /// <summary>
        /// The basic customer information of the bill to recipient
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid BillToId { get; set; }

        // Shipped to company details
        
        /// <summary>
        /// Basic customer information of the receipient
        /// </summary>
        [DataMember(IsRequired=true)]
        public BasicCustomerInformation ShipTo { get; set; }

        /// <summary>
        /// CustomerId for the "shipped to" company of the contract
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid ShipToId { get; set; }

        /// <summary>
        /// CustomerId for selected payment terms.
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid PaymentTermsId { get; set; }

        /// <summary>
        /// Yard where user entered contract
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// UserId of user who entered contract.
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid CreatedByUserId { get; set; }

        /// <summary>
        /// Unit of measure for weights
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid UnitOfMeasureId { get; set; }

        /// <summary>
        /// Optional CarrierId for the "shipped by" company of the contract.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? CarrierId { get; set; }

        /// <summary>
        /// Optional UdlvId for the "Trading as" value for the ScaleHead.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? TraderUdlvId { get; set; }

        /// <summary>
        /// optional id of the linked invoice
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? InvoiceHeadId { get; set; }

        /// <summary>
        /// Optional Id of selected FOB.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? FreightOnBoardUdlvId { get; set; }

        /// <summary>
        /// Optional lookup id for the bill of lading name. Null when none is chosen.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? BillOfLadingNameUdlvId { get; set; }

        /// <summary>
        /// Optional UdlvId for the "Freight Terms" value for the ScaleHead.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? FreightTermsUdlvId { get; set; }

        /// <summary>
        /// Optional lookup id for the ship-via value. Null when none is chosen.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ShipViaUdlvId { get; set; }

        /// <summary>
        /// Optional lookup id for the contract type based on commodity. Null when none is chosen.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ContractTypeBasedOnCommodityUdlvId { get; set; }

        /// <summary>
        /// Date the contract was entered.  
        /// </summary>
        [DataMember(IsRequired=true)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Date the contract period begins.
        /// </summary>
        [DataMember(IsRequired=true)]
        public DateTime? BeginDate { get; set; }

        /// <summary>
        /// Date the contract period ends.
        /// </summary>
        [DataMember(IsRequired=true)]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Was this a call/sale.  (Done is this by somebody on the outside)
        /// </summary>
        [DataMember(IsRequired=true)]
        public int ContractStatus { get; set; }

        /// <summary>
        /// Whether or not the contract has been finished
        /// </summary>
        [DataMember(IsRequired=true)]
        public bool IsFinished { get; set; }

        /// <summary>
        /// The sequential contract number
        /// </summary>
        [DataMember(IsRequired=true)]
        public Int64 ContractNumber { get; set; }

        /// <summary>
        /// The order number coming from the customer to whom we are shipping
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ShipToOrderNumber { get; set; }

        /// <summary>
        /// The name of the contact at the customers facility with whom contact can be made
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ShipToContact { get; set; }

        /// <summary>
        /// The name of the carrier being used to hall the material
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ShipToCarrier { get; set; }

        /// <summary>
        /// The name of the contact at the customer to whom we will be billing
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BillToContact { get; set; }

        /// <summary>
        /// The order number given to us by the customer to whom we will be billing
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BillToOrderNumber { get; set; }

        /// <summary>
        /// Whether or not to create an invoice at mill on when we are billing for mass and quality adjustments
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool InvoiceOnMillOn { get; set; }

        /// <summary>
        /// Whether or not the customer to which we will be billing is a related company
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool BillToIsRelatedCompany { get; set; }

        /// <summary>
        /// Whether or not export documentation should be created when shipments are created for this contract
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool BillToExportShipmentsOn { get; set; }

        /// <summary>
        /// Whether or not this is a billable contract
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsBillable { get; set; }

        /// <summary>
        /// The total order amount recognized on the order where a total and amount have been specified
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalOrderWeight { get; set; }

        /// <summary>
        /// The unit of measure which the net weights will be calculated, displayed and recognized
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// the description of the contract
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ContractDescription { get; set; }

        /// <summary>
        /// Whether or not the invoice has been printed at close
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool InvoicePrinted { get; set; }

        /// <summary>
        /// Bill of lading information
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BillOfLadingName { get; set; }

        /// <summary>
        /// whether or not the user can edit material when on the screen
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool AllowAddMaterials { get; set; }

        /// <summary>
        /// Scale for compactor
        /// </summary>
        [DataMember(IsRequired = true)]
        public int ShipmentType { get; set; }

        /// <summary>
        /// An integer option code for printing inventory tags. It starts at 0.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int InventoryTagPrintOption { get; set; }

        #region Void Information
        /// <summary>
        /// The date that the contract was voided
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.DateTime? VoidDate { get; set; }

        /// <summary>
        /// The id of the user who voided the contract
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.Guid? VoidedByUserId { get; set; }

        /// <summary>
        /// The reason why the contract was voided
        /// </summary>
        [DataMember(IsRequired = true)]
        public VoidReasonInformation VoidReason { get; set; }

        #endregion

        /// <summary>
        /// Details about which the contract will contain
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ContractNotesInformation> ContractNotes { get; set; }

        /// <summary>
        /// Item details about which the contract will contain
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ContractItemInformation> ContractItems { get; set; }

        /// <summary>
        /// Freight information about which the contract will contain
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<FreightRateExpandedInformation> FreightRates { get; set; }

        /// <summary>
        /// The booking number for the contract
        /// </summary>
        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }

        /// <summary>
        /// Optional address ids for billing and shipping. Null means no specific address is chosen.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? BillToAddressId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ShipToAddressId { get; set; }

        /// <summary>
        /// Whether to send an email when the contract closes. It starts false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool EmailAtClose { get; set; }

        /// <summary>
        /// Shipment weight limits. Both start at 0.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal MaxShipmentWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal MinShipmentWeight { get; set; }

        [DataMember(IsRequired = true)]
        public bool AutoCreateFreight { get; set; }

        /// <summary>
        /// CurrencyId is not nullable, so Guid.Empty stands for no currency chosen.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public bool InternationalExport { get; set; }

        #endregion
    }
}
