/*
 * Request naming one report template whose fields are wanted; ReportTemplateId starts as
 * Guid.Empty until the caller assigns it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReportFieldsByTemplateRequest : BaseRequest
    {
        public GetReportFieldsByTemplateRequest()
        {
            ReportTemplateId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ReportTemplateId { get; set; }
    }
}
