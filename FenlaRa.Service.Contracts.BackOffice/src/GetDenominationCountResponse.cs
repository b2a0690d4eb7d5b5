/*
 * Response returning DenominationInformation entries, the element type the matching request also
 * sends; the list is created empty so results can be appended directly.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetDenominationCountResponse : BaseResponse
    {
        public GetDenominationCountResponse()
        {
            DenominationList = new List<DenominationInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<DenominationInformation> DenominationList { get; set; }
    }
}
