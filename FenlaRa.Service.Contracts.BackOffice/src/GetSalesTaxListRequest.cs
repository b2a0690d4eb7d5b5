/*
 * Request for the sales tax list. Only YardId is set in the constructor; Id keeps the default
 * Guid, which also equals Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSalesTaxListRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetSalesTaxListRequest()
            : base()
        {
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
