/*
 * Asks for the general ledger vendors of one yard, whose id starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetGeneralLedgerVendorsRequest : BaseRequest
    {
        public GetGeneralLedgerVendorsRequest()
        {
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
