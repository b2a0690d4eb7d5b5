/*
 * Response returning report rows directly as a list of MTDInvTranswithBalancesReportInformation,
 * unlike the inventory adjustments response, which uses a generic ReportInformation wrapper; the
 * list starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetMTDInvTranswithBalanceReportResponse : BaseResponse
    {
        public GetMTDInvTranswithBalanceReportResponse()
        {
            MTDInvTranswBalance = new List<MTDInvTranswithBalancesReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<MTDInvTranswithBalancesReportInformation> MTDInvTranswBalance { get; set; }
    }
}
