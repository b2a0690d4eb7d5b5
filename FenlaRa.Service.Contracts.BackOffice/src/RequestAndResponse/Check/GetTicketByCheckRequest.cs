namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the <see cref="GetTicketByCheckRequest" />.
    /// This request used to get ticket information of a check.
    /// </summary>
    public class GetTicketByCheckRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetTicketByCheckRequest"/> class.
        /// </summary>
        public GetTicketByCheckRequest()
            : base()
        {
            // Guid.Empty marks an unset account; assign the check's account id before sending.
            this.CheckAccountId = Guid.Empty;
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the CheckAccountId of the check to be found.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CheckAccountId { get; set; }

        #endregion public members/properties
    }
}
