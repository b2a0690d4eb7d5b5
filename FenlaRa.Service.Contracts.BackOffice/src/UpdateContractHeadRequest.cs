/*
 * Request carrying a contract head to update, without the shipments and pack lists that
 * SaveContractRequest also carries.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateContractHeadRequest : BaseRequest
    {
        public UpdateContractHeadRequest()
        {
            // Preset so Contract is not null on a new request.
            Contract = new ContractHeadInformation();
        }
        [DataMember(IsRequired = true)]
        public ContractHeadInformation Contract { get; set; }
    }
}
