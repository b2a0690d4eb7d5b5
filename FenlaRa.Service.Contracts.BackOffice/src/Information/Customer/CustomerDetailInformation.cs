namespace FenlaRa.Service.Contracts.BackOffice.Information.Customer
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Customer details needed by cashier ui.
    /// </summary>
    [DataContract]
    public class CustomerDetailInformation : CustomerInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerDetailInformation"/> class.
        /// </summary>
        public CustomerDetailInformation()
        {
            // The lists start empty, so a customer with no addresses, contacts, vehicles, prices
            // or taxes carries empty lists rather than null. DataContractSerializer skips this
            // constructor, so a deserialized instance can still hold null lists.
            this.Addresses = new List<CustomerAddressInformation>();
            this.Contacts = new List<ContactInformation>();
            this.ContactNumbers = new List<ContactNumberInformation>();
            this.Vehicles = new List<VehicleInformation>();
            // Buy and sell special prices share one element type. The list an entry is placed in
            // is what separates buy prices from sell prices. The PayTo and tax code strings are
            // not set here and stay null.
            this.BuySpecialPrices = new List<CustomerSpecialPriceListInformation>();
            this.SellSpecialPrices = new List<CustomerSpecialPriceListInformation>();
            this.TaxList = new List<CustomerSalesTaxInformation>();
        }

        /// <summary>
        /// Gets or sets customer addreses.
        /// </summary> 
        /// <value>Customer addresses.</value>
        [DataMember]
        public List<CustomerAddressInformation> Addresses { get; set; }

        /// <summary>
        /// Gets or sets customer contacts.
        /// </summary>
        /// <value>Customer contacts.</value>
        [DataMember]
        public List<ContactInformation> Contacts { get; set; }

        /// <summary>
        /// Gets or sets customer ContactNumbers.
        /// </summary>
        /// <value>Customer contact numbers.</value>
        [DataMember]
        public List<ContactNumberInformation> ContactNumbers { get; set; }
        
        /// <summary>
        /// Gets or sets vehicles.
        /// </summary>
        /// <value>vehicles.</value>
        [DataMember]
        public List<VehicleInformation> Vehicles { get; set; }

        /// <summary>
        /// Gets or sets special buy prices.
        /// </summary>
        /// <value>CustomerSpecialPrices.</value>
        [DataMember]
        public List<CustomerSpecialPriceListInformation> BuySpecialPrices { get; set; }

        /// <summary>
        /// Gets or sets special sell prices.
        /// </summary>
        /// <value>CustomerSpecialPrices.</value>
        [DataMember]
        public List<CustomerSpecialPriceListInformation> SellSpecialPrices { get; set; }

        /// <summary>
        /// Gets or sets TaxList.
        /// </summary>
        /// <value>Sales Taxes.</value>
        [DataMember]
        public List<CustomerSalesTaxInformation> TaxList { get; set; }

        /// <summary>
        /// Gets or sets the PayToCompany.
        /// </summary>
        /// <value>PayToCompany.</value>
        [DataMember]
        public string PayToCompany { get; set; }

        /// <summary>
        /// Gets or sets the PayToFirstName.
        /// </summary>
        /// <value>PayToFirstName.</value>
        [DataMember]
        public string PayToFirstName { get; set; }

        /// <summary>
        /// Gets or sets the PayToLastName.
        /// </summary>
        /// <value>PayToLastName.</value>
        [DataMember]
        public string PayToLastName { get; set; }

        /// <summary>
        /// Gets or sets the BuyTaxCode.
        /// </summary>
        /// <value>BuyTaxCode.</value>
        [DataMember]
        public string BuyTaxCode { get; set; }

        /// <summary>
        /// Gets or sets the SellTaxCode.
        /// </summary>
        /// <value>SellTaxCode.</value>
        [DataMember]
        public string SellTaxCode { get; set; }
    }
}
