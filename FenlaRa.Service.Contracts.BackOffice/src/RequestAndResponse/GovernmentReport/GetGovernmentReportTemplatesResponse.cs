/*
 * Reply returning government report templates as TemplateInformation items; the constructor
 * creates the list empty, so a reply with no templates has zero items rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class GetGovernmentReportTemplatesResponse : BaseResponse
    {
        public GetGovernmentReportTemplatesResponse()
        {
            GovernmentReportTemplates = new List<TemplateInformation>();
        }

        [DataMember]
        public List<TemplateInformation> GovernmentReportTemplates { get; set; }
    }
}
