/*
 * Request naming one commodity by Guid to get its quick information; CommodityId starts at
 * Guid.Empty until the caller sets it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityQuickInformationRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetCommodityQuickInformationRequest()
            : base()
        {
            CommodityId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
    }
}
