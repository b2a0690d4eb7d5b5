/*
 * Request carrying one contract item to save, as a ContractItemInformation.
 */
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveContractItemRequest : BaseRequest
    {
        public SaveContractItemRequest()
        {
            // Preset to an empty item so ContractItem is not null on a new request.
            ContractItem = new ContractItemInformation();
        }
        [DataMember(IsRequired = true)]
        public ContractItemInformation ContractItem { get; set; }
    }
}
