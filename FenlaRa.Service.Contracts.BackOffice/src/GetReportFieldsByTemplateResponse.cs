/*
 * Reply to the by-template field query, returning ReportFieldInformation entries in a list that
 * the constructor creates empty, so ReportFields is non-null on a fresh response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReportFieldsByTemplateResponse : BaseResponse
    {
        public GetReportFieldsByTemplateResponse()
        {
            ReportFields = new List<ReportFieldInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportFieldInformation> ReportFields { get; set; }
    }
}
