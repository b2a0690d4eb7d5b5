/*
 * Request for report fields selected by an Id together with a template type.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetReportFieldsRequest : BaseRequest
    {
        public GetReportFieldsRequest()
        {
            Id = Guid.Empty;
            // TemplateType defaults to GovernmentReport, so a caller that sets only Id sends that
            // template type.
            TemplateType = GovernmentReportTemplateType.GovernmentReport;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public GovernmentReportTemplateType TemplateType { get; set; }
    }
}
