/*
 * Reply carrying a list of ReportFieldInformation entries, which the constructor creates empty so
 * ReportFields is non-null on a fresh response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReportFieldResponse : BaseResponse
    {
        public GetReportFieldResponse()
        {
            ReportFields = new List<ReportFieldInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportFieldInformation> ReportFields { get; set; }
    }
}
