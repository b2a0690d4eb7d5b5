/*
 * Carries a report template query between client and service: the request names a report and a
 * yard by id, and the response returns the templates as ReportTemplateInformation wrapping
 * ReportInformation, with caller identity and Success and FailureInformation coming from the base
 * classes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetGenericReportTemplateListRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetGenericReportTemplateListRequest"/> class.
        /// </summary>
        public GetGenericReportTemplateListRequest()
        {
            ReportId = Guid.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ReportId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class GetGenericReportTemplateListResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetGenericReportTemplateListResponse"/> class.
        /// </summary>
        public GetGenericReportTemplateListResponse()
        {
            
            // Empty rather than null, so a failed response can still be enumerated without a null
            // check.
            ReportTemplateItems = new List<ReportTemplateInformation<ReportInformation>>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportTemplateInformation<ReportInformation>> ReportTemplateItems { get; set; }
    }
}
