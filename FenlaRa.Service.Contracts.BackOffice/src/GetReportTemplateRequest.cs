/*
 * Request naming a report template by TemplateId, which starts as Guid.Empty until a caller
 * assigns it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReportTemplateRequest : BaseRequest
    {
        public GetReportTemplateRequest()
        {
            TemplateId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TemplateId { get; set; }
    }
}
