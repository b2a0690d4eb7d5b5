/*
 * Request that saves a transfer date range for one report template. The constructor reads
 * DateHelper.Now() once for StartDate and once for EndDate, so an untouched request holds a range
 * whose ends come from those two reads, and TemplateId stays Guid.Empty until it is set.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport
{
    public class SaveGovernmentReportTransferDateRangeRequest : BaseRequest
    {
        public SaveGovernmentReportTransferDateRangeRequest()
        {
            TemplateId = Guid.Empty;
            StartDate = DateHelper.Now();
            EndDate = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid TemplateId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }
    }
}
