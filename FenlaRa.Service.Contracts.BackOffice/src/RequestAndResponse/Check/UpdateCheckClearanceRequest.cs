namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check
{
    using System;
    using System.Collections.Generic;    
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the <see cref="UpdateCheckClearanceRequest" />.
    /// This request used to update check clearance status.
    /// </summary>
    public class UpdateCheckClearanceRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateCheckClearanceRequest"/> class.
        /// </summary>
        public UpdateCheckClearanceRequest()
            : base()
        {
            // The list starts empty rather than null; an empty list names no checks to update.
            this.CheckIds = new List<Guid>();
            // Defaults to false, so a request that sets only ids marks those checks as not
            // cleared.
            this.Cleared = false;
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the check ids.
        /// Used to get the check ids of to be updated.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<Guid> CheckIds { get; set; }        

        /// <summary>
        /// Gets or sets the Cleared.
        /// Used to update the Cleared property.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool Cleared { get; set; }

        #endregion public members/properties
    }
}
