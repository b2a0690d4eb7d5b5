/*
 * Carries a general ledger transfer log lookup keyed by yard and currency id, both starting as
 * Guid.Empty, with the caller identity fields inherited from BaseRequest.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetLastGeneralLedgerTransferLogRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetLastGeneralLedgerTransferLogRequest"/> class.
        /// </summary>
        public GetLastGeneralLedgerTransferLogRequest()
        {
            YardId = Guid.Empty;
            CurrencyId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }
    }
}
