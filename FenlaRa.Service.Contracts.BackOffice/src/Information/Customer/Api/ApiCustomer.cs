namespace FenlaRa.Service.Contracts.BackOffice.Information.Customer.Api
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Api Customer entity.
    /// </summary>
    public class ApiCustomer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiCustomer"/> class.
        /// </summary>
        public ApiCustomer()
        {
            // Every string starts empty rather than null, so callers can compare or join them
            // without null checks. CurrencyId is not assigned here and keeps Guid.Empty.
            this.Id = Guid.Empty;
            this.CustomerNumber = string.Empty;
            this.Company = string.Empty;
            this.FirstName = string.Empty;
            this.MiddleName = string.Empty;
            this.LastName = string.Empty;
            this.Address1 = string.Empty;
            this.Address2 = string.Empty;
            this.City = string.Empty;
            this.State = string.Empty;
            this.Zip = string.Empty;
            this.Phone = string.Empty;
            this.Extension = string.Empty;
            this.IsDisabled = false;
            // PayToId starts as Guid.Empty, the same value used for an unset Id, with the PayTo
            // name fields empty beside it.
            this.PayToId = Guid.Empty;
            this.PayToCompany = string.Empty;
            this.PayToFirstName = string.Empty;
            this.PayToLastName = string.Empty;
            this.Country = string.Empty;
            this.BuyTaxCode = string.Empty;
            this.SellTaxCode = string.Empty;
            this.IdNumber = string.Empty;
            this.IdState = string.Empty;
            // IdExpires starts null, so a customer with no expiry recorded is distinct from one
            // with a date.
            this.IdExpires = null;
            // The Check fields hold their own name and address, each starting empty. Nothing in
            // this class fills them from the customer's main address.
            this.CheckPayTo = string.Empty;
            this.CheckName = string.Empty;
            this.CheckAddress1 = string.Empty;
            this.CheckAddress2 = string.Empty;
            this.CheckCity = string.Empty;
            this.CheckState = string.Empty;
            this.CheckZip = string.Empty;
            // TaxCollection starts empty, so a customer with no tax entries sends an empty list
            // rather than null.
            this.TaxCollection = new List<ApiCustomerSalesTax>();
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the cutomer number.
        /// </summary>
        /// <value>The cutomer number.</value>
        public string CustomerNumber { get; set; }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets the middle name.
        /// </summary>
        /// <value>The middle name.</value>
        public string MiddleName { get; set; }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets the address1.
        /// </summary>
        /// <value>The address1.</value>
        public string Address1 { get; set; }

        /// <summary>
        /// Gets or sets the address2.
        /// </summary>
        /// <value>The address2.</value>
        public string Address2 { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>The city.</value>
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the zip.
        /// </summary>
        /// <value>The zip.</value>
        public string Zip { get; set; }

        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        /// <value>The phone.</value>
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets the extension.
        /// </summary>
        /// <value>The extension.</value>
        public string Extension { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is disabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is disabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Gets or sets the pay to id.
        /// </summary>
        /// <value>The pay to id.</value>
        public Guid PayToId { get; set; }

        /// <summary>
        /// Gets or sets the Currency id.
        /// </summary>
        /// <value>The Currency id.</value>
        public Guid CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the pay to company.
        /// </summary>
        /// <value>The pay to company.</value>
        public string PayToCompany { get; set; }

        /// <summary>
        /// Gets or sets the pay to first name.
        /// </summary>
        /// <value>The pay to first name.</value>
        public string PayToFirstName { get; set; }

        /// <summary>
        /// Gets or sets the pay to last name.
        /// </summary>
        /// <value>The pay to last name.</value>
        public string PayToLastName { get; set; }

        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        /// <value>The country.</value>
        public string Country { get; set; }

        /// <summary>
        /// Gets or sets the buy tax code.
        /// </summary>
        /// <value>The buy tax code.</value>
        public string BuyTaxCode { get; set; }

        /// <summary>
        /// Gets or sets the sell tax code.
        /// </summary>
        /// <value>The sell tax code.</value>
        public string SellTaxCode { get; set; }

        /// <summary>
        /// Gets or sets the identifier number.
        /// </summary>
        /// <value>The identifier number.</value>
        public string IdNumber { get; set; }

        /// <summary>
        /// Gets or sets the state of the identifier.
        /// </summary>
        /// <value>The state of the identifier.</value>
        public string IdState { get; set; }

        /// <summary>
        /// Gets or sets the identifier expires.
        /// </summary>
        /// <value>The identifier expires.</value>
        public DateTime? IdExpires { get; set; }

        /// <summary>
        /// Gets or sets the check pay to.
        /// </summary>
        /// <value>The check pay to.</value>
        public string CheckPayTo { get; set; }

        /// <summary>
        /// Gets or sets the name of the check.
        /// </summary>
        /// <value>The name of the check.</value>
        public string CheckName { get; set; }

        /// <summary>
        /// Gets or sets the check address1.
        /// </summary>
        /// <value>The check address1.</value>
        public string CheckAddress1 { get; set; }

        /// <summary>
        /// Gets or sets the check address2.
        /// </summary>
        /// <value>The check address2.</value>
        public string CheckAddress2 { get; set; }

        /// <summary>
        /// Gets or sets the check city.
        /// </summary>
        /// <value>The check city.</value>
        public string CheckCity { get; set; }

        /// <summary>
        /// Gets or sets the state of the check.
        /// </summary>
        /// <value>The state of the check.</value>
        public string CheckState { get; set; }

        /// <summary>
        /// Gets or sets the check zip.
        /// </summary>
        /// <value>The check zip.</value>
        public string CheckZip { get; set; }
        
        /// <summary>
        /// Gets or sets tax collection.
        /// </summary>
        /// <value>The tax collection.</value>
        public List<ApiCustomerSalesTax> TaxCollection { get; set; }
    }

    /// <summary>
    /// The Api Customer Sales Tax Entity.
    /// </summary>
    public class ApiCustomerSalesTax
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiCustomerSalesTax"/> class.
        /// </summary>
        public ApiCustomerSalesTax()
        {
            this.Id = Guid.Empty;
            this.CustomerId = Guid.NewGuid();
            this.SalesTaxId = Guid.Empty;
            this.IsTaxEligible = false;
            // OverrideTaxRate and TaxPercent start at zero and IsTaxEligible is false, so a new
            // entry applies no tax until these are set.
            this.OverrideTaxRate = decimal.Zero;
            // IsBuySide starts false, so a new entry counts as not buy side until it is changed.
            this.IsBuySide = false;
            this.TaxPercent = decimal.Zero;
            this.TaxName = string.Empty;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the customer id.
        /// </summary>
        /// <value>
        /// The customer id.
        /// </value>
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets the sales tax id.
        /// </summary>
        /// <value>
        /// The sales tax id.
        /// </value>
        public Guid SalesTaxId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tax eligible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is tax eligible; otherwise, <c>false</c>.
        /// </value>
        public bool IsTaxEligible { get; set; }

        /// <summary>
        /// Gets or sets the override tax rate.
        /// </summary>
        /// <value>
        /// The override tax rate.
        /// </value>
        public decimal OverrideTaxRate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is buy side.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is buy side; otherwise, <c>false</c>.
        /// </value>
        public bool IsBuySide { get; set; }

        /// <summary>
        /// Gets or sets the tax percent.
        /// </summary>
        /// <value>
        /// The tax percent.
        /// </value>
        public decimal TaxPercent { get; set; }

        /// <summary>
        /// Gets or sets the name of the tax.
        /// </summary>
        /// <value>
        /// The name of the tax.
        /// </value>
        public string TaxName { get; set; }
    }
}
