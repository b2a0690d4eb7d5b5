using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Class Purchase Commodity Report Information.
    /// </summary>
    [DataContract]
    public class PurchasesbyCommodityReportInformation
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="PurchasesbyCommodityReportInformation"/> class. 
        /// </summary>
        public PurchasesbyCommodityReportInformation()
        {
            // These defaults apply only to instances built in code. DataContractSerializer does
            // not run constructors when it deserializes, so a received record has only the values
            // that were sent. Starting strings as empty means a report built locally has no null
            // text fields to guard against, apart from the ones this constructor leaves unset.
            Company = string.Empty;
            // DateTime.Today is local midnight with a Local kind, not the current time. A report
            // that compares this against a time-stamped value will see midnight unless a caller
            // overwrites it.
            CreatedDate = DateTime.Today;
            // ClosedDate is nullable, but it starts as today rather than null. Code that uses null
            // to mean "not closed" must clear it explicitly.
            ClosedDate = DateTime.Today;
            CustomerNumber = string.Empty;
            CustomerAddress1 = string.Empty;
            CustomerAddress2 = string.Empty;
            CustomerAccount = string.Empty;
            // CommodityGovernmentValue is an int, so zero is both the default and a possible real
            // value. Nothing here tells "unset" apart from zero.
            CommodityGovernmentValue = 0;
            CommodityGovernmentMetalType = string.Empty;
            CommodityGovernmentMetalForm = string.Empty;
            CommodityGovernmentDescription = string.Empty;
            County = string.Empty;
            ExtendedAmount = 0;
            // 00 is an ordinary integer zero literal converted to decimal. It is the same value as
            // 0.
            NetWeight = 00;
            Price = 00;
            PrintDescription = string.Empty;
            CommodityPrintDescription = string.Empty;
            ScaleUnit = string.Empty;
            // TicketNumber is a long, so zero here means no ticket has been assigned to this row
            // yet.
            TicketNumber = 00;
            UnitOfMeasure = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            YardName = string.Empty;
            // Guid.Empty marks "no yard", and the same holds for the other identifier fields set
            // to Guid.Empty below. Because every member is IsRequired, an empty Guid is still
            // written to the wire and must be read as "none", not as a missing element.
            YardId = Guid.Empty;
            CommodityId = Guid.Empty;
            Quantity = 0;
            CustomerId = Guid.Empty;
            CustomerCity = string.Empty;
            CustomerState = string.Empty;
            CustomerZip = string.Empty;
            Passengers = 0;
            Tires = 0;
            Container = string.Empty;
            PurchaseOrderNumber = string.Empty;
            Contract = string.Empty;
            Source = string.Empty;
            // The misspelt name FreigtCost is the data member name on the wire. Renaming the
            // property changes the contract unless a DataMember Name keeps the old name.
            FreigtCost = 0;
            Description = string.Empty;
            TicketHeadId = Guid.Empty;
            GrossWeight = 0;
            TareWeight = 0;
            // RelatedTicketNumber uses zero, not null, for "no related ticket", because it is a
            // non-nullable long.
            RelatedTicketNumber = 00;
            CommodityGroupId = Guid.Empty;
            CommodityGroup = string.Empty;
            JobNumber = string.Empty;
            BolNumber = string.Empty;
            // CustomerReferanceNumber is spelt this way in the contract, so renaming it breaks
            // callers that match on the member name.
            CustomerReferanceNumber = string.Empty;
            // CustomerShipDate starts as null, unlike CreatedDate and ClosedDate. Consumers must
            // handle a missing ship date.
            CustomerShipDate = null;
            // CustomerAddressID is a nullable Guid, but it starts as Guid.Empty rather than null.
            // Consumers should treat both null and Guid.Empty as having no address.
            CustomerAddressID = Guid.Empty;
            AddressCompany = string.Empty;
        }

        /// <summary>
        /// Gets or sets the Company.
        /// </summary>
        /// <value>The Company.</value>
        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>The created date.</value>
        [DataMember(IsRequired = true)]
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets the customer number.
        /// </summary>
        /// <value>The customer number.</value>
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        /// <summary>
        /// Gets or sets the extended amount.
        /// </summary>
        /// <value>
        /// The extended amount.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        /// <summary>
        /// Gets or sets the net weight.
        /// </summary>
        /// <value>
        /// The net weight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>
        /// The price.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets the print description.
        /// </summary>
        /// <value>
        /// The print description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        /// <summary>
        /// Gets or sets the commodity print description.
        /// </summary>
        /// <value>
        /// The commodity print description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CommodityPrintDescription { get; set; }

        /// <summary>
        /// Gets or sets the scale unit.
        /// </summary>
        /// <value>
        /// The scale unit.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }

        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        /// <value>
        /// The ticket number.
        /// </value>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure.
        /// </summary>
        /// <value>
        /// The unit of measure.
        /// </value>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>
        /// The first name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>
        /// The last name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the name of the yard.
        /// </summary>
        /// <value>
        /// The name of the yard.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// Gets or sets the yard id.
        /// </summary>
        /// <value>
        /// The yard id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets the commodity.
        /// </summary>
        /// <value>
        /// The commodity id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        /// <summary>
        /// Gets or sets the quantity.
        /// </summary>
        /// <value>
        /// The quantity.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }

        /// <summary>
        /// Gets or sets the Commodity code.
        /// </summary>
        /// <value>
        /// The Commodity code.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CommodityCode { get; set; }

        /// <summary>
        /// Gets or sets the parent Commodity id.
        /// </summary>
        /// <value>
        /// The parent Commodity id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid ParentCommodityId { get; set; }

        /// <summary>
        /// Gets or sets the parent Commodity Code.
        /// </summary>
        /// <value>
        /// The parent Commodity code.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ParentCommodityCode { get; set; }

        /// <summary>
        /// Gets or sets the CustomerAddress1.
        /// </summary>
        /// <value>
        /// The Customer Address 1.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerAddress1 { get; set; }

        /// <summary>
        /// Gets or sets the CustomerAddress2.
        /// </summary>
        /// <value>
        /// The CustomerAddress2.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerAddress2 { get; set; }

        /// <summary>
        /// Gets or sets the CustomerAccount.
        /// </summary>
        /// <value>
        /// The Customer Account.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerAccount { get; set; }

        /// <summary>
        /// Gets or sets the Commodity Government Value.
        /// </summary>
        /// <value>
        /// The Commodity Government Value.
        /// </value>
        [DataMember(IsRequired = true)]
        public int CommodityGovernmentValue { get; set; }

        /// <summary>
        /// Gets or sets the Customer id.
        /// </summary>
        /// <value>
        /// The Customer id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets the Commodity Government Metal Type.
        /// </summary>
        /// <value>
        /// The Commodity Government Metal Type.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CommodityGovernmentMetalType { get; set; }

        /// <summary>
        /// Gets or sets the Commodity Government Metal Form.
        /// </summary>
        /// <value>
        /// The Commodity Government Metal Form.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CommodityGovernmentMetalForm { get; set; }

        /// <summary>
        /// Gets or sets the Commodity Government Description.
        /// </summary>
        /// <value>
        /// The Commodity Government Description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CommodityGovernmentDescription { get; set; }

        /// <summary>
        /// Gets or sets the county.
        /// </summary>
        /// <value>The county.</value>
        [DataMember(IsRequired = true)]
        public string County { get; set; }

        /// <summary>
        /// Gets or sets the Customer City.
        /// </summary>
        /// <value>
        /// The Customer City.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerCity { get; set; }

        /// <summary>
        /// Gets or sets the Customer State.
        /// </summary>
        /// <value>
        /// The Customer State.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerState { get; set; }

        /// <summary>
        /// Gets or sets the Customer Zip.
        /// </summary>
        /// <value>
        /// The Customer Zip.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerZip { get; set; }

        /// <summary>
        /// Gets or sets the closed date.
        /// </summary>
        /// <value>The closed date.</value>
        [DataMember(IsRequired = true)]
        public DateTime? ClosedDate { get; set; }

        /// <summary>
        /// Gets or sets the passengers.
        /// </summary>
        /// <value>The passengers.</value>
        [DataMember(IsRequired = true)]
        public int Passengers { get; set; }

        /// <summary>
        /// Gets or sets the tires.
        /// </summary>
        /// <value>The tires.</value>
        [DataMember(IsRequired = true)]
        public int Tires { get; set; }

        /// <summary>
        /// Gets or sets the purchase order number.
        /// </summary>
        /// <value>The purchase order number.</value>
        [DataMember(IsRequired = true)]
        public string PurchaseOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the source.
        /// </summary>
        /// <value>The source.</value>
        [DataMember(IsRequired = true)]
        public string Source { get; set; }

        /// <summary>
        /// Gets or sets the Freigt Cost.
        /// </summary>
        /// <value>
        /// The Freigt Cost.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal FreigtCost { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the contract.
        /// </summary>
        /// <value>The contract.</value>
        [DataMember(IsRequired = true)]
        public string Contract { get; set; }

        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>The container.</value>
        [DataMember(IsRequired = true)]
        public string Container { get; set; }

        /// <summary>
        /// Gets or sets the ticket head id.
        /// </summary>
        /// <value>
        /// The ticket head id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        /// <summary>
        /// Gets or sets the gross weight.
        /// </summary>
        /// <value>
        /// The gross weight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the tare weight.
        /// </summary>
        /// <value>
        /// The tare weight.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        /// <summary>
        /// Gets or sets the related ticket number.
        /// </summary>
        /// <value>
        /// The related ticket number.
        /// </value>
        [DataMember(IsRequired = true)]
        public long RelatedTicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the Commodity group id.
        /// </summary>
        /// <value>
        /// The Commodity group id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid CommodityGroupId { get; set; }

        /// <summary>
        /// Gets or sets the Commodity group.
        /// </summary>
        /// <value>
        /// The Commodity group.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CommodityGroup { get; set; }

        /// <summary>
        /// Gets or sets the Job Number.
        /// </summary>
        /// <value>
        /// The Job Number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string JobNumber { get; set; }

        /// <summary>
        /// Gets or sets the BOL Number.
        /// </summary>
        /// <value>
        /// The BOL Number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string BolNumber { get; set; }

        /// <summary>
        /// Gets or sets the CustomerReferanceNumber.
        /// </summary>
        /// <value>
        /// The Customer Referance Number.
        /// </value>
        [DataMember(IsRequired = true)]
        public string CustomerReferanceNumber { get; set; }

        /// <summary>
        /// Gets or sets the Customer Ship Date.
        /// </summary>
        /// <value>
        /// The Customer Ship Date
        /// </value>
        [DataMember(IsRequired = true)]
        public  DateTime? CustomerShipDate { get; set; }

        /// <summary>
        /// Gets or sets the address id.
        /// </summary>
        /// <value>
        /// The address id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid? CustomerAddressID { get; set; }

        /// <summary>
        /// Gets or sets the address company.
        /// </summary>
        /// <value>
        /// The address company.
        /// </value>
        [DataMember(IsRequired = true)]
        public string AddressCompany { get; set; }
    }
}
