using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Use to get the general ledger file name for a yard
    /// </summary>
    public class GetGeneralLedgerFileNameRequest : BaseRequest
    {
        /// <summary>
        /// The Yard Id
        /// </summary>
        [DataMember]
        public Guid YardId { get; set; }
    }
}
