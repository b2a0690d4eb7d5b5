namespace FenlaRa.Service.Contracts.BackOffice.Information.Check.Api
{
    using System;

    /// <summary>
    /// Api Accounts payable check entity.
    /// </summary>
    public class ApiAccountsPayableCheck
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the ap cashier id.
        /// </summary>
        /// <value>
        /// The ap cashier id.
        /// </value>
        public Guid AccountsPayableCashierId { get; set; }

        /// <summary>
        /// Gets or sets the check account id.
        /// </summary>
        /// <value>
        /// The check account id.
        /// </value>
        public Guid CheckAccountId { get; set; }

        /// <summary>
        /// Gets or sets the check number.
        /// </summary>
        /// <value>The check number.</value>
        public int CheckNumber { get; set; }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>
        /// The amount.
        /// </value>
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets the pay to the order of.
        /// </summary>
        /// <value>
        /// The pay to the order of.
        /// </value>
        public string PayToTheOrderOf { get; set; }

        /// <summary>
        /// Gets or sets the memo.
        /// </summary>
        /// <value>
        /// The memo.
        /// </value>
        public string Memo { get; set; }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>
        /// The company.
        /// </value>
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the address1.
        /// </summary>
        /// <value>
        /// The address1.
        /// </value>
        public string Address1 { get; set; }

        /// <summary>
        /// Gets or sets the address2.
        /// </summary>
        /// <value>
        /// The address2.
        /// </value>
        public string Address2 { get; set; }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>
        /// The city.
        /// </value>
        public string City { get; set; }

        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>
        /// The state.
        /// </value>
        public string State { get; set; }

        /// <summary>
        /// Gets or sets the zip.
        /// </summary>
        /// <value>
        /// The zip.
        /// </value>
        public string Zip { get; set; }

        /// <summary>
        /// Gets or sets the check status.
        /// </summary>
        /// <value>
        /// The check status.
        /// </value>
        public int CheckStatus { get; set; }

        /// <summary>
        /// Gets or sets the check account name.
        /// </summary>
        /// <value>
        /// The check account name.
        /// </value>
        public string CheckAccountName { get; set; }

        /// <summary>
        /// Gets or sets the currency id.
        /// </summary>
        /// <value>
        /// The currency id.
        /// </value>
        public Guid CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the currency conversion factor.
        /// </summary>
        /// <value>
        /// The currency conversion factor.
        /// </value>
        public decimal CurrencyConversionFactor { get; set; }
    }

    /// <summary>
    /// Accounts payable check account information.
    /// </summary>
    public class ApiCheckAccount
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiCheckAccount"/> class.
        /// </summary>
        public ApiCheckAccount()
        {
            // Strings start empty and ids start as Guid.Empty.
            this.Id = Guid.Empty;
            this.Name = string.Empty;
            this.Description = string.Empty;
            this.YardId = Guid.Empty;
            this.PriorityNumber = 0;
            this.IsDisabled = false;
            // NextNo starts at one, so the first check number from a new account is 1 rather than
            // 0.
            this.NextNo = 1;
            // PosiPay and AllowAchTransfer start false, so a new account has neither enabled.
            this.PosiPay = false;
            this.AllowAchTransfer = false;
            // CurrencyId is nullable but starts as Guid.Empty rather than null, so an unset
            // currency reads as Guid.Empty.
            this.CurrencyId = Guid.Empty;
            this.CurrencyDescription = string.Empty;
            // The conversion factor starts at zero, so multiplying an amount by it before it is
            // set gives zero, for example 150.00 × 0 = 0.
            this.CurrencyConversionFactor = 0;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the yard id.
        /// </summary>
        /// <value>The yard id.</value>
        public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets the priority number.
        /// </summary>
        /// <value>The priority number.</value>
        public int PriorityNumber { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is disabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is disabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Gets or sets the next no.
        /// </summary>
        /// <value>The next no.</value>
        public int NextNo { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether it can be PosiPay or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if  can be PosiPay or not; otherwise, <c>false</c>.
        /// </value>
        public bool PosiPay { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether  allow ach transfer or not.
        /// </summary>
        /// <value>
        /// <c>true</c> if allow ach transfer or not; otherwise, <c>false</c>.
        /// </value>
        public bool AllowAchTransfer { get; set; }

        /// <summary>
        /// Gets or sets the currency id.
        /// </summary>
        /// <value>The currency id.</value>
        public Guid? CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the currency description.
        /// </summary>
        /// <value>The currency description.</value>
        public string CurrencyDescription { get; set; }

        /// <summary>
        /// Gets or sets the currency conversion factor.
        /// </summary>
        /// <value>The currency conversion factor.</value>
        public decimal CurrencyConversionFactor { get; set; }
    }
}
