namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket
{
    using System;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

    /// <summary>
    /// Defines the <see cref="GetTicketsWithValidationStatusByDateRangeRequest" />.
    /// This request used to get tickets with validation status.
    /// </summary>
    public class GetTicketsWithValidationStatusByDateRangeRequest : BaseRequest
    {
        /// <summary>
        /// Gets or sets YardId.
        /// Used to find the tickets in the given Yard.
        /// </summary>
        [DataMember]
        public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets ExcludeCustomersExemptFromCity.
        /// Used find the tickets if customer is exempt from city.
        /// </summary>
        [DataMember]
        public bool ExcludeCustomersExemptFromCity { get; set; }

        /// <summary>
        /// Gets or sets ExcludeCustomersExemptFromState.
        /// Used to find the tickets if customer is exempt from state.
        /// </summary>
        [DataMember]
        public bool ExcludeCustomersExemptFromState { get; set; }

        /// <summary>
        /// Gets or sets ExcludeExemptCommodities.
        /// Used to find the tickets if excempted commodities are present.
        /// </summary>
        [DataMember]
        public bool ExcludeExemptCommodities { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether UseThresholdValues.
        /// Used to find the tickets if Threshold Value is present.
        /// </summary>
        [DataMember]
        public bool UseThresholdValues { get; set; }

        /// <summary>
        /// Gets or sets StartDate of date range when ticket is created.
        /// Used to find tickets with validation status in the given date range.
        /// </summary>
        [DataMember]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets EndDate of date range when ticket is created.
        /// Used to find tickets with validation status in the given date range.
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
    }
}
