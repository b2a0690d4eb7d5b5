namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the <see cref="GetChecksByClearanceRequest" />.
    /// This request used to get check clearance information.
    /// </summary>
    public class GetChecksByClearanceRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetChecksByClearanceRequest"/> class.
        /// </summary>
        public GetChecksByClearanceRequest()
            : base()
        {
            // Guid.Empty and an empty name mark an unset account; both are required members, so
            // they are always sent even when left at these defaults.
            this.CheckAccountId = Guid.Empty;
            this.CheckingAccountName = string.Empty;
            // Cleared checks are left out unless the caller opts in.
            this.IncludeClearedChecks = false;
            // Both dates default to the current moment, so an untouched request searches an empty
            // or near-zero window; callers must widen the range.
            this.StartDate = DateHelper.Now();
            this.EndDate = DateHelper.Now();
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the CheckAccountId.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CheckAccountId { get; set; }

        /// <summary>
        /// Gets or sets the CheckingAccountName to be updated.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CheckingAccountName { get; set; }

        /// <summary>
        /// Gets or sets the include cleared checks flag to include cleared checks in the response.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IncludeClearedChecks { get; set; }

        /// <summary>
        /// Gets or sets the start date of the time period to be searched.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date of the time period to be searched.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        #endregion public members/properties
    }
}
