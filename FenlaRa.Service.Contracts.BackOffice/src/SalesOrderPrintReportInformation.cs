using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Class Report Information.
    /// </summary>
    [DataContract]
    public class SalesOrderPrintReportInformation
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="SalesOrderPrintReportInformation"/> class. 
        /// </summary>
        public SalesOrderPrintReportInformation()
        {                      
            // As with the other contracts, these defaults run only when the object is created in
            // code. A deserialized instance keeps exactly what was sent.
            ContractItemId = Guid.Empty;
			// Some lines in this constructor use tabs and others spaces. This has no effect on
			// behavior.
			YardName = string.Empty;
            YardAddress1 = string.Empty;
			YardAddress2 = string.Empty;
			City = string.Empty;
			YardState = string.Empty;
			YardCountry = string.Empty;
			Zip = string.Empty;
            Phone = string.Empty;
            // ContractNumber is a long, so zero stands for "no contract number".
            ContractNumber = 00;
            ContractNotes = string.Empty;
            // DateCreated is stamped when the object is constructed, not when the order is
            // printed, unless a caller overwrites it.
            DateCreated = DateHelper.Now();
            // StartDate and EndDate start as null, so a printed order may have no contract date
            // range. Consumers must handle either end being missing.
            StartDate = null;
            EndDate = null;
            FreightTerms = string.Empty;
            SellToName = string.Empty;
            SellToAddress1 = string.Empty;
            SellToAddress2 = string.Empty;
            SellToCity = string.Empty;
            SellToState = string.Empty;
            SellToCountry = string.Empty;
            SellToZip = string.Empty;
            ShipToName = string.Empty;
            ShipToAddress1 = string.Empty;
            ShipToAddress2 = string.Empty;
            ShipToCity = string.Empty;
            ShipToState = string.Empty;
            ShipToCountry = string.Empty;
            ShipToZip = string.Empty;
            ContractName = string.Empty;
            FreightOnBoardType = string.Empty;
            // InvoiceOnMillOn defaults to false, so the flag is off unless a caller sets it.
            InvoiceOnMillOn = false;
            MillOrderNumber = string.Empty;
            PurchaseOrderNumber = string.Empty;
            // OrderWeight, Price and ExtendedAmount all start at zero. A line that was never
            // filled in therefore prints as zero rather than blank.
            OrderWeight = 0;
            UnitOfMeasure = string.Empty;
            Price = 0;
            ExtendedAmount = 0;
            // CompanyLogo is the only array member and starts as null, not an empty array.
            // Printing code must allow for a missing logo.
            CompanyLogo = null;
            PaymentTermsType = string.Empty;
            ContractItemDescription = string.Empty;
            BillToContact = string.Empty;
            CurrencyCode = string.Empty;
            // FobUdlvId and FreightTermsUdlvId start as null, while InventoryId below starts as
            // Guid.Empty. "None" is therefore shown as null for the two nullable ids and as
            // Guid.Empty for InventoryId.
            FobUdlvId = null;
            FreightTermsUdlvId = null;
            // InventoryTagPrintOption is an int whose zero default is also a value a caller could
            // choose. Nothing here distinguishes an unset option from option zero.
            InventoryTagPrintOption = 0;
            InventoryId = Guid.Empty;
        }

        /// <summary>
        /// Gets or sets the contract item Id.
        /// </summary>
        /// <value>cm contract item id.</value>
        [DataMember(IsRequired = true)]
        public Guid ContractItemId { get; set; }

        /// <summary>
        /// Gets or sets the name of the yard.
        /// </summary>
        /// <value>
        /// The name of the yard.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// Gets or sets the yard address 1.
        /// </summary>
        /// <value>
        /// The yard address 1.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardAddress1 { get; set; }

        /// <summary>
        /// Gets or sets the yard address 2.
        /// </summary>
        /// <value>
        /// The yard address 2.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardAddress2 { get; set; }

        /// <summary>
        /// Gets or sets the yard city.
        /// </summary>
        /// <value>
        /// The yard city.
        /// </value>
        [DataMember(IsRequired = true)]
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the yard state.
        /// </summary>
        /// <value>
        /// The yard state.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardState { get; set; }

        /// <summary>
        /// Gets or sets the yard country.
        /// </summary>
        /// <value>
        /// The yard country.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardCountry { get; set; }

        /// <summary>
        /// Gets or sets the yard zip.
        /// </summary>
        /// <value>
        /// The yard zip.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }

        /// <summary>
        /// Gets or sets the yard phone.
        /// </summary>
        /// <value>
        /// The yard phone.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets the Contract Number.
        /// </summary>
        /// <value>
        /// The Contract Number.
        /// </value>
        [DataMember(IsRequired = true)]
        public long ContractNumber { get; set; }

        /// <summary>
        /// Gets or sets the Contract Notes.
        /// </summary>
        /// <value>
        /// The Contract Notes.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ContractNotes { get; set; }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>The created date.</value>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the Contract Start Date.
        /// </summary>
        /// <value>The Contract Start Date.</value>
        [DataMember(IsRequired = true)]
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets the Contract End Date.
        /// </summary>
        /// <value>cm contract end date.</value>
        [DataMember(IsRequired = true)]
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets the freight terms.
        /// </summary>
        /// <value>The freight terms.</value>
        [DataMember(IsRequired = true)]
        public string FreightTerms { get; set; }

        /// <summary>
        /// Gets or sets the name of the sales to.
        /// </summary>
        /// <value>The name of the sales to.</value>
        [DataMember(IsRequired = true)]
        public string SellToName { get; set; }

        /// <summary>
        /// Gets or sets the sales to address 1.
        /// </summary>
        /// <value>The sales to address 1.</value>
        [DataMember(IsRequired = true)]
        public string SellToAddress1 { get; set; }

        /// <summary>
        /// Gets or sets the sales to address 2.
        /// </summary>
        /// <value>The sales to address 2.</value>
        [DataMember(IsRequired = true)]
        public string SellToAddress2 { get; set; }

        /// <summary>
        /// Gets or sets the sales to city.
        /// </summary>
        /// <value>The sales to city.</value>
        [DataMember(IsRequired = true)]
        public string SellToCity { get; set; }

        /// <summary>
        /// Gets or sets the sales to state.
        /// </summary>
        /// <value>The sales to state.</value>
        [DataMember(IsRequired = true)]
        public string SellToState { get; set; }

        /// <summary>
        /// Gets or sets the sales to country.
        /// </summary>
        /// <value>The sales to country.</value>
        [DataMember(IsRequired = true)]
        public string SellToCountry { get; set; }

        /// <summary>
        /// Gets or sets the sales to zip.
        /// </summary>
        /// <value>The sales to zip.</value>
        [DataMember(IsRequired = true)]
        public string SellToZip { get; set; }

        /// <summary>
        /// Gets or sets the name of the ship to.
        /// </summary>
        /// <value>The name of the ship to.</value>
        [DataMember(IsRequired = true)]
        public string ShipToName { get; set; }

        /// <summary>
        /// Gets or sets the ship to address 1.
        /// </summary>
        /// <value>The ship to address 1.</value>
        [DataMember(IsRequired = true)]
        public string ShipToAddress1 { get; set; }

        /// <summary>
        /// Gets or sets the ship to address 2.
        /// </summary>
        /// <value>The ship to address 2.</value>
        [DataMember(IsRequired = true)]
        public string ShipToAddress2 { get; set; }

        /// <summary>
        /// Gets or sets the ship to city.
        /// </summary>
        /// <value>The ship to city.</value>
        [DataMember(IsRequired = true)]
        public string ShipToCity { get; set; }

        /// <summary>
        /// Gets or sets the ship to state.
        /// </summary>
        /// <value>The ship to state.</value>
        [DataMember(IsRequired = true)]
        public string ShipToState { get; set; }

        /// <summary>
        /// Gets or sets the ship to country.
        /// </summary>
        /// <value>The ship to country.</value>
        [DataMember(IsRequired = true)]
        public string ShipToCountry { get; set; }

        /// <summary>
        /// Gets or sets the ship to zip.
        /// </summary>
        /// <value>The ship to zip.</value>
        [DataMember(IsRequired = true)]
        public string ShipToZip { get; set; }

        /// <summary>
        /// Gets or sets the name of the Contract.
        /// </summary>
        /// <value>
        /// The name of the Contract.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ContractName { get; set; }

        /// <summary>
        /// Gets or sets the type of the order freight on board.
        /// </summary>
        /// <value>The type of the order freight on board.</value>
        [DataMember(IsRequired = true)]
        public string FreightOnBoardType { get; set; }

        /// <summary>
        /// Gets or sets the value indicating if we need to invoice on Mill.
        /// </summary>
        /// <value>
        /// The value indicating if we need to invoice on Mill.
        /// </value>
        [DataMember(IsRequired = true)]
        public bool InvoiceOnMillOn { get; set; }

        /// <summary>
        /// Gets or sets the mill order number.
        /// </summary>
        /// <value>The mill order number.</value>
        [DataMember(IsRequired = true)]
        public string MillOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the purchase order number.
        /// </summary>
        /// <value>The purchase order number.</value>
        [DataMember(IsRequired = true)]
        public string PurchaseOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the order weight.
        /// </summary>
        /// <value>The order weight.</value>
        [DataMember(IsRequired = true)]
        public decimal OrderWeight { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure.
        /// </summary>
        /// <value>The unit of measure.</value>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>The price.</value>
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets the extended amount.
        /// </summary>
        /// <value>The extended amount.</value>
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        /// <summary>
        /// Gets or sets the type of the payment terms.
        /// </summary>
        /// <value>
        /// The type of the payment terms.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PaymentTermsType { get; set; }

        /// <summary>
        /// Gets or sets the CM Contract Item  Description.
        /// </summary>
        /// <value>
        /// The CM Contract Item  Description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ContractItemDescription { get; set; }

        /// <summary>
        /// Gets or sets the Company Logo.
        /// </summary>
        /// <value>
        /// The Company Logo.
        /// </value>
        [DataMember(IsRequired = true)]
        public byte[] CompanyLogo { get; set; }

        /// <summary>
        /// Gets or sets the Bill To Contact.
        /// </summary>
        /// <value>
        /// The Bill To Contact.
        /// </value>
        [DataMember(IsRequired = true)]
        public string BillToContact { get; set; }

        /// <summary>
        /// Gets or sets the Currency code.
        /// </summary>
        /// <value>
        /// The Currency code.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CurrencyCode { get; set; }

        /// <summary>
        /// Gets or sets the FOB Udlv Id.
        /// </summary>
        /// <value>
        /// The FOB Udlv Id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid? FobUdlvId { get; set; }

        /// <summary>
        /// Gets or sets the Freight Terms Udlv Id.
        /// </summary>
        /// <value>
        /// The Freight Terms Udlv Id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid? FreightTermsUdlvId { get; set; }

        /// <summary>
        /// Gets or sets the Inventory Id.
        /// </summary>
        /// <value>The Inventory Id.</value>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        /// <summary>
        /// Gets or sets the Tag Print Option.
        /// </summary>
        /// <value>
        /// The Tag Print Option.
        /// </value>
        [DataMember(IsRequired = true)]
        public int InventoryTagPrintOption { get; set; }
    }
}
