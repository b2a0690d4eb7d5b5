/*
 * Request/response pair that fetches report forms for a form type, given as a nullable int, and a
 * nullable local computer settings id. The response returns a list of report forms.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetReportFormByFormTypeRequest : BaseRequest
    {
        public GetReportFormByFormTypeRequest()
            : base()
        {
            // Both filters start null. Under IsRequired a null is still written as a present
            // member, so it passes deserialization.
            FormType = null;
            LocalComputerSettingsId = null;
        }

        [DataMember(IsRequired = true)]
        public Nullable<int> FormType { get; set; }

        [DataMember(IsRequired = true)]
        public Nullable<Guid> LocalComputerSettingsId { get; set; }
    }

    [DataContract]
    public class GetReportFormByFormTypeResponse : BaseResponse
    {
        public GetReportFormByFormTypeResponse()
            : base()
        {
            // The result list starts empty rather than null for responses built in code.
            ReportFormItems = new List<ReportFormInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportFormInformation> ReportFormItems { get; set; }
    }
}
