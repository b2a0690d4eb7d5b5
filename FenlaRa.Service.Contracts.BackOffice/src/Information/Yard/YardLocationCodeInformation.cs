using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

namespace FenlaRa.Service.Contracts.BackOffice.Information.Yard
{
    /// <summary>
    /// Pairs a yard with one location code. The [DataMember] attributes here have no IsRequired
    /// flag, unlike the other contracts, so both members may be absent when deserialized.
    /// </summary>
    public class YardLocationCodeInformation : BaseInformation
    {
        /// <summary>
        /// Gets or sets the YardId.
        /// </summary>
        /// <value>
        /// The YardId.
        /// </value>
        [DataMember]
        public Guid YardId { get; set; }

        /// <summary>
        /// Gets or set the LocationCode
        /// </summary>
        [DataMember]
        public string LocationCode { get; set; }
    }
}
