/*
 * Request for one generation log entry by LogId; the id starts as Guid.Empty and is marked
 * required for serialization.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class GetGovernmentReportGenerationLogRequest : BaseRequest
    {
        public GetGovernmentReportGenerationLogRequest()
        {
            LogId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid LogId { get; set; }
    }
}
