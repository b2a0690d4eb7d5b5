/*
 * Request carrying one freight rate to save.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;


namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveFreightRateRequest : BaseRequest
    {
        public SaveFreightRateRequest()
        {
            // Preset to an empty FreightRateInformation so Rate is not null on a new request.
            Rate = new FreightRateInformation();
        }

        [DataMember(IsRequired = true)]
        public FreightRateInformation Rate { get; set; }
    }
}
