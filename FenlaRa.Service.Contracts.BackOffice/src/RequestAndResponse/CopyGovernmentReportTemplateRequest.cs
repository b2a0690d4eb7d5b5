/*
 * Carries a template id and a template name for copying a government report template. The name
 * starts as an empty string rather than null.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class CopyGovernmentReportTemplateRequest : BaseRequest
    {
        public CopyGovernmentReportTemplateRequest()
        {
            TemplateId = Guid.Empty;
            TemplateName = String.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TemplateId { get; set; }

        [DataMember(IsRequired = true)]
        public string TemplateName { get; set; }
    }
}
