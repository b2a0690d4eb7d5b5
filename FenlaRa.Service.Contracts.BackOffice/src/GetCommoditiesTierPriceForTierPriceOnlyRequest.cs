/*
 * Request/response pair that fetches commodity tier-price entries for export and import. The
 * request is optionally scoped by a nullable yard id.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCommoditiesForTierPriceRequest : BaseRequest
    {
        public GetCommoditiesForTierPriceRequest()
            : base()
        {
            // YardId starts null. An explicit null is still written as a present member, so it
            // meets IsRequired.
            YardId = null;
        }

        [DataMember(IsRequired = true)]
        public Nullable<Guid> YardId { get; set; }
    }

    [DataContract]
    public class GetCommoditiesForTierPriceResponse : BaseResponse
    {
        public GetCommoditiesForTierPriceResponse()
            : base()
        {
            // The result list starts empty rather than null for responses built in code.
            CommoditiesForTierPrice = new List<ExportImportCommodityTierPriceInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ExportImportCommodityTierPriceInformation> CommoditiesForTierPrice { get; set; }
    }
}
