/*
 * Reply carrying a list of templates alongside one selected template.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReportTemplateResponse : BaseResponse
    {
        public GetReportTemplateResponse()
        {
            // Both members are created empty here, so TemplateSelected is a blank
            // TemplateInformation rather than null on a fresh response, and TemplateList has no
            // entries.
            TemplateList = new List<TemplateInformation>();
            TemplateSelected = new TemplateInformation();
        }

        [DataMember(IsRequired = true)]
        public List<TemplateInformation> TemplateList { get; set; }

        [DataMember(IsRequired = true)]
        public TemplateInformation TemplateSelected { get; set; }
    }
}
