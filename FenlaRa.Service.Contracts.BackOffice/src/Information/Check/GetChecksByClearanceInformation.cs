namespace FenlaRa.Service.Contracts.BackOffice.Information.Check
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Get checks by clearance information.
    /// </summary>
    [DataContract]
    public class GetChecksByClearanceInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetChecksByClearanceInformation"/> class.
        /// </summary>
        public GetChecksByClearanceInformation()
        {
            // Each instance built in code gets a fresh Id. DataContractSerializer does not run
            // this constructor, so deserialized rows take their values only from the payload.
            this.Id = Guid.NewGuid();
            this.CheckNumber = 0;
            this.ReceiptNumber = string.Empty;
            // CheckDate defaults to the current time, CheckNumber to zero and Cleared to false, so
            // a new row reads as uncleared.
            this.CheckDate = DateHelper.Now();
            this.PayToTheOrderOf = string.Empty;
            this.CheckingAccountId = Guid.Empty;
            this.CheckingAccountName = string.Empty;
            this.Amount = decimal.Zero;
            this.Cleared = false;
        }

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the check number.
        /// </summary>
        /// <value>The check number.</value>
        [DataMember(IsRequired = true)]
        public int CheckNumber { get; set; }

        /// <summary>
        /// Gets or sets the receipt number.
        /// </summary>
        /// <value>The receipt number.</value>
        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }

        /// <summary>
        /// Gets or sets the check date.
        /// </summary>
        /// <value>The check date.</value>
        [DataMember(IsRequired = true)]
        public DateTime CheckDate { get; set; }

        /// <summary>
        /// Gets or sets the pay to the order of.
        /// </summary>
        /// <value>The pay to the order of.</value>
        [DataMember(IsRequired = true)]
        public string PayToTheOrderOf { get; set; }

        /// <summary>
        /// Gets or sets the checking account id.
        /// </summary>
        /// <value>The checking account id.</value>
        [DataMember(IsRequired = true)]
        public Guid CheckingAccountId { get; set; }

        /// <summary>
        /// Gets or sets the name of the checking account.
        /// </summary>
        /// <value>The name of the checking account.</value>
        [DataMember(IsRequired = true)]
        public string CheckingAccountName { get; set; }

        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>The amount.</value>
        [DataMember(IsRequired = true)]
        public decimal Amount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is cleared.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is cleared; otherwise, <c>false</c>.
        /// </value>
        [DataMember(IsRequired = true)]
        public bool Cleared { get; set; }
    }
}
