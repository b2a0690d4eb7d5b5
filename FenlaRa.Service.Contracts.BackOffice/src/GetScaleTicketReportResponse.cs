/*
 * Reply to the scale ticket report request, holding ReportScaleTicketInformation items in a list
 * that the constructor creates empty, so ReportItems is non-null on a fresh response.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetScaleTicketReportResponse : BaseResponse
    {
        public GetScaleTicketReportResponse()
        {
            ReportItems = new List<ReportScaleTicketInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportScaleTicketInformation> ReportItems { get; set; }
    }
}
