using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Summary description for PurchaseOrderPrintReportInformation
    /// </summary>
    [DataContract]
    public class PurchaseOrderPrintReportInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PurchaseOrderPrintReportInformation()
        {
            // One print record holds yard, customer and ship-to details together with the fields
            // of a single order item (OrderItemId, weight, price). A form with several lines
            // repeats the head fields on each record.
            PurchaseOrderHeadId = Guid.Empty;
            YardName = string.Empty;
            YardAddress1 = string.Empty;
            YardAddress2 = string.Empty;
            // City and Zip hold the yard's city and zip, despite having no Yard prefix. The
            // customer and ship-to versions have their own prefixed fields.
            City = string.Empty;
            YardState = string.Empty;
            YardCountry = string.Empty;
            Zip = string.Empty;
            Phone = string.Empty;
            // Only DateCreated gets a value here. BeginDate and EndDate stay null until the order
            // defines a range.
            DateCreated = DateHelper.Now();
            BeginDate = null;
            EndDate = null;
            CustomerName = string.Empty;
            CustomerAddress1 = string.Empty;
            CustomerAddress2 = string.Empty;
            CustomerCity = string.Empty;
            CustomerState = string.Empty;
            CustomerCountry = string.Empty;
            CustomerZip = string.Empty;
            OrderDescription = string.Empty;
            // PurchaseOrderNumber is a long, matching OrderNumber on the head and list records.
            PurchaseOrderNumber = 0;
            OrderItemId = Guid.Empty;
            OrderWeight = 0.00M;
            UnitOfMeasure = string.Empty;
            Price = 0.00M;
            ExtendedAmount = 0.00M;
            // CompanyLogo starts null rather than as an empty array. Code that prints the form
            // must handle a missing logo.
            CompanyLogo = null;
            PrintDescription = string.Empty;
            CommodityId = Guid.Empty;
            AllowAdditionalMaterials = false;
            Notes = string.Empty;
            // PrintNotes starts false, so Notes are carried but not printed unless the caller
            // turns the flag on.
            PrintNotes = false;
            CustomerOrderNumber = string.Empty;
            ShipToOrderNumber = string.Empty;
            // The ship-to block starts with empty strings, so an order without a ship-to party
            // prints blank address lines rather than null.
            ShipToName = string.Empty;
            ShipToAddress1 = string.Empty;
            ShipToAddress2 = string.Empty;
            ShipToCity = string.Empty;
            ShipToState = string.Empty;
            ShipToCountry = string.Empty;
            ShipToZip = string.Empty;
        }

        /// <summary>
        /// Gets or sets PurchaseOrderHeadId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid PurchaseOrderHeadId { get; set; }

        /// <summary>
        /// Gets or sets YardName
        /// </summary>
        [DataMember(IsRequired = true)]public string YardName { get; set; }

        /// <summary>
        /// Gets or sets YardAddress1
        /// </summary>
        [DataMember(IsRequired = true)]public string YardAddress1 { get; set; }

        /// <summary>
        /// Gets or sets YardAddress2
        /// </summary>
        [DataMember(IsRequired = true)]public string YardAddress2 { get; set; }

        /// <summary>
        /// Gets or sets City
        /// </summary>
        [DataMember(IsRequired = true)]public string City { get; set; }

        /// <summary>
        /// Gets or sets YardState
        /// </summary>
        [DataMember(IsRequired = true)]public string YardState { get; set; }

        /// <summary>
        /// Gets or sets YardCountry
        /// </summary>
        [DataMember(IsRequired = true)]public string YardCountry { get; set; }

        /// <summary>
        /// Gets or sets Zip
        /// </summary>
        [DataMember(IsRequired = true)]public string Zip { get; set; }

        /// <summary>
        /// Gets or sets Phone
        /// </summary>
        [DataMember(IsRequired = true)]public string Phone { get; set; }

        /// <summary>
        /// Gets or sets DateCreated
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime DateCreated { get; set; }
        
        /// <summary>
        /// Gets or sets BeginDate
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime? BeginDate { get; set; }

        /// <summary>
        /// Gets or sets EndDate
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets CustomerName
        /// </summary>
        [DataMember(IsRequired = true)]public string CustomerName { get; set; }

        /// <summary>
        /// Gets or sets CustomerAddress1
        /// </summary>
        [DataMember(IsRequired = true)]public string CustomerAddress1 { get; set; }

        /// <summary>
        /// Gets or sets CustomerAddress2
        /// </summary>
        [DataMember(IsRequired = true)]public string CustomerAddress2 { get; set; }

        /// <summary>
        /// Gets or sets CustomerCity
        /// </summary>
        [DataMember(IsRequired = true)]public string CustomerCity { get; set; }

        /// <summary>
        /// Gets or sets CustomerState
        /// </summary>
        [DataMember(IsRequired = true)]public string CustomerState { get; set; }

        /// <summary>
        /// Gets or sets CustomerCountry
        /// </summary>
        [DataMember(IsRequired = true)]public string CustomerCountry { get; set; }

        /// <summary>
        /// Gets or sets CustomerZip
        /// </summary>
        [DataMember(IsRequired = true)]public string CustomerZip { get; set; }

        /// <summary>
        /// Gets or sets OrderDescription
        /// </summary>
        [DataMember(IsRequired = true)]public string OrderDescription { get; set; }

        /// <summary>
        /// Gets or sets PurchaseOrderNumber
        /// </summary>
        [DataMember(IsRequired = true)]public long PurchaseOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets OrderItemId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid OrderItemId { get; set; }

        /// <summary>
        /// Gets or sets OrderWeight
        /// </summary>
        [DataMember(IsRequired = true)]public decimal OrderWeight { get; set; }

        /// <summary>
        /// Gets or sets UnitOfMeasure
        /// </summary>
        [DataMember(IsRequired = true)]public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets Price
        /// </summary>
        [DataMember(IsRequired = true)]public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets ExtendedAmount
        /// </summary>
        [DataMember(IsRequired = true)]public decimal ExtendedAmount { get; set; }

        /// <summary>
        /// Gets or sets PrintDescription
        /// </summary>
        [DataMember(IsRequired = true)]public string PrintDescription { get; set; }

        /// <summary>
        /// Gets or sets CompanyLogo
        /// </summary>
        [DataMember(IsRequired = true)]public byte[] CompanyLogo { get; set; }

        /// <summary>
        /// Gets or sets CommodityId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid CommodityId { get; set; }

        /// <summary>
        /// Gets or sets AllowAdditionalMaterials
        /// </summary>
        [DataMember(IsRequired = true)]public bool AllowAdditionalMaterials { get; set; }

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
        /// Gets or sets ShipToName
        /// </summary>
        [DataMember(IsRequired = true)]public string ShipToName { get; set; }

        /// <summary>
        /// Gets or sets ShipToAddress1
        /// </summary>
        [DataMember(IsRequired = true)]public string ShipToAddress1 { get; set; }

        /// <summary>
        /// Gets or sets ShipToAddress2
        /// </summary>
        [DataMember(IsRequired = true)]public string ShipToAddress2 { get; set; }

        /// <summary>
        /// Gets or sets ShipToCity
        /// </summary>
        [DataMember(IsRequired = true)]public string ShipToCity { get; set; }

        /// <summary>
        /// Gets or sets ShipToState
        /// </summary>
        [DataMember(IsRequired = true)]public string ShipToState { get; set; }

        /// <summary>
        /// Gets or sets ShipToCountry
        /// </summary>
        [DataMember(IsRequired = true)]public string ShipToCountry { get; set; }

        /// <summary>
        /// Gets or sets ShipToZip
        /// </summary>
        [DataMember(IsRequired = true)]public string ShipToZip { get; set; }
    }
}
