/*
 * Response listing freight rates as FreightRateInformation entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetFreightRatesResponse : BaseResponse
    {
        public GetFreightRatesResponse()
        {
            // Starts empty so a response with no rates carries an empty list, not null.
            Rates = new List<FreightRateInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<FreightRateInformation> Rates { get; set; }
    }
}
