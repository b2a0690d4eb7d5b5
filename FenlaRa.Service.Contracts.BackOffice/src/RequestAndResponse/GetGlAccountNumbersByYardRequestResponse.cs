using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Asks for the ledger account numbers set up for one yard.
    /// </summary>
    public class GetGlAccountNumbersByYardRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetGlAccountNumbersByYardRequest"/> class.
        /// </summary>
        public GetGlAccountNumbersByYardRequest()
        {
            // Guid.Empty means no yard was chosen.
            YardId = Guid.Empty;
        }

        /// <summary>
        /// Yard whose account numbers are wanted.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
    /// <summary>
    /// Returns the yard's ledger account numbers.
    /// </summary>
    public class GetGlAccountNumbersByYardResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetGlAccountNumbersByYardResponse"/> class.
        /// </summary>
        public GetGlAccountNumbersByYardResponse()
        {
            // An empty list, never null, when none are set up.
            GlAccountNumberInformation = new List<GlAccountNumberInformation>();
        }

        /// <summary>
        /// The ledger account numbers for the yard.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<GlAccountNumberInformation> GlAccountNumberInformation { get; set; }

    }
}
