/*
 * Reply flag telling whether the requested yard has a freight commodity; it defaults to false.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Commodity
{
    public class GetHasFreightCommodityResponse : BaseResponse
    {
        [DataMember]
        public bool HasFreightCommodity { get; set; }
    }
}
