/*
 * Returns the report-to-entity link records found for the requested reference id as a list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetReportToEntityXLinkResponse : BaseResponse
    {
        public GetReportToEntityXLinkResponse()
        {
            // Starts as an empty list, so a response built without records carries an empty list,
            // not null.
            ReportToEntityXLinkInformationList = new List<Information.ReportToEntityXLinkInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<Information.ReportToEntityXLinkInformation> ReportToEntityXLinkInformationList { get; set; }
    }
}
