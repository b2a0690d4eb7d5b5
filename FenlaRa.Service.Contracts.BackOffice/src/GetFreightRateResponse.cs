/*
 * Response carrying a single freight rate.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetFreightRateResponse : BaseResponse
    {

        public GetFreightRateResponse()
        {
            // Preset to an empty FreightRateInformation so Rate is not null on a new response.
            Rate = new FreightRateInformation();
        }

        [DataMember(IsRequired = true)]
        public FreightRateInformation Rate { get; set; }
    }
}
