namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.Check;

    /// <summary>
    /// Defines the <see cref="GetChecksByClearanceResponse" />.
    /// This response used to get checks by clearance.
    /// </summary>
    public class GetChecksByClearanceResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetChecksByClearanceResponse" /> class.</summary>
        public GetChecksByClearanceResponse()
            : base()
        {
            // The list starts empty rather than null, so callers can enumerate Checks when no
            // check matches.
            this.Checks = new List<GetChecksByClearanceInformation>();
        }

        #region public members/properties

        /// <summary>
        /// Gets or sets the Checks list of GetChecksByClearanceInformation.
        /// Used to get the checks that has the clearance status.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<GetChecksByClearanceInformation> Checks { get; set; }

        #endregion public members/properties
    }
}
