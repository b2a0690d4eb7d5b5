namespace FenlaRa.Service.Contracts.BackOffice.Information.Customer
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Information used for the customer ranking report.
    /// </summary>
    public class CustomerRankingReportInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerRankingReportInformation"/> class.
        /// </summary>
        public CustomerRankingReportInformation()
        {
            // DetailInformation is not created here and stays null until assigned, so set it
            // before adding details. RankValueTotal starts at zero.
            this.CustomerId = Guid.Empty;
            // DateFilter is a long starting at zero; its meaning is set by the code that fills it.
            this.DateFilter = 0;
            this.RankValueTotal = decimal.Zero;
        }
        
        /// <summary>
        /// Gets or sets customer id.
        /// </summary>
        /// <value>The customer id.</value>
        [DataMember]
        public Guid CustomerId { get; set; }
        
        /// <summary>
        /// Gets or sets the date filter.
        /// </summary>
        /// <value>The date filter.</value>
        [DataMember]
        public long DateFilter { get; set; }

        /// <summary>
        /// Gets or sets the ranking value total.
        /// </summary>
        /// <value>The ranking value total.</value>
        [DataMember]
        public decimal RankValueTotal { get; set; }

        /// <summary>
        /// Gets or sets the customer ranking detail informations.
        /// </summary>
        /// <value>The customer ranking collection.</value>
        [DataMember]
        public List<CustomerRankingDetailInformation> DetailInformation { get; set; }
    }

    /// <summary>
    /// Customer rankin details.
    /// </summary>
    public class CustomerRankingDetailInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomerRankingDetailInformation"/> class. 
        /// </summary>
        public CustomerRankingDetailInformation()
        {
            // Strings start empty and the amount and weight start at zero.
            this.CustomerId = Guid.Empty;
            this.YardId = Guid.Empty;
            this.YardName = string.Empty;
            this.Company = string.Empty;
            this.Code = string.Empty;
            this.PrintDescription = string.Empty;
            this.TicketNumber = 0;
            // TicketDate defaults to the current time from DateHelper, so an unfilled row shows
            // the build time rather than a missing date.
            this.TicketDate = DateHelper.Now();
            this.ExtendedAmount = decimal.Zero;
            this.NetWeight = decimal.Zero;
        }

        /// <summary>
        /// Gets or sets customer Id.
        /// </summary>
        /// <value>The customer Id.</value>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        /// <summary>
        /// Gets or sets the yard id.
        /// </summary>
        /// <value>The yard id.</value>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets the name of the yard.
        /// </summary>
        /// <value>The name of the yard.</value>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the print description.
        /// </summary>
        /// <value>The print description.</value>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        /// <value>The ticket number.</value>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the ticket date.
        /// </summary>
        /// <value>The ticket date.</value>
        [DataMember(IsRequired = true)]
        public DateTime TicketDate { get; set; }

        /// <summary>
        /// Gets or sets the extended amount.
        /// </summary>
        /// <value>The extended amount.</value>
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        /// <summary>
        /// Gets or sets the net weight.
        /// </summary>
        /// <value>The net weight.</value>
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
    }
}
