/*
 * Paged request for the generation logs of one report template. TemplateId starts as Guid.Empty
 * and is marked required, so a request built without setting it sends the empty Guid along with
 * the default paging values.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class GetGovernmentReportGenerationLogListRequest : PaginatedRequest
    {
        public GetGovernmentReportGenerationLogListRequest()
        {
            TemplateId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TemplateId { get; set; }
    }
}
