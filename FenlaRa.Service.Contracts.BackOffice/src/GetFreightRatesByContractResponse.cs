/*
 * Response listing a contract's freight rates in the FreightRateExpandedInformation form rather
 * than plain FreightRateInformation.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetFreightRatesByContractResponse : BaseResponse
    {
        public GetFreightRatesByContractResponse()
        {
            // Starts empty so a response with no rates carries an empty list, not null.
            Rates = new List<FreightRateExpandedInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<FreightRateExpandedInformation> Rates { get; set; }
    }
}
