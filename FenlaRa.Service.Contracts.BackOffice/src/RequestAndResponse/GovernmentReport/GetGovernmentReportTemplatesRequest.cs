/*
 * Request for government report templates filtered by a list of integer template types; the
 * constructor starts the list empty, not null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class GetGovernmentReportTemplatesRequest : BaseRequest
    {
        public GetGovernmentReportTemplatesRequest()
        {
            TemplateTypes = new List<int>();
        }

        [DataMember]
        public List<int> TemplateTypes { get; set; }
    }
}
