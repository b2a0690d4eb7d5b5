/*
 * Request/response pair that fetches commodity price entries for scale-price-only export and
 * import. The request is optionally scoped by a nullable yard id.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetCommoditiesForScalePriceOnlyRequest : BaseRequest
    {
        public GetCommoditiesForScalePriceOnlyRequest()
            : base()
        {
            // YardId starts null. IsRequired only demands that the member be present in the
            // message, so an explicit null value still passes deserialization.
            YardId = null;
        }

        [DataMember(IsRequired = true)]
        public Nullable<Guid> YardId { get; set; }
    }

    [DataContract]
    public class GetCommoditiesForScalePriceOnlyResponse : BaseResponse
    {
        public GetCommoditiesForScalePriceOnlyResponse()
            : base()
        {
            // The result list starts empty rather than null for responses built in code.
            CommoditiesForScalePrice = new List<ExportImportCommodityPriceInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ExportImportCommodityPriceInformation> CommoditiesForScalePrice { get; set; }
    }
}
