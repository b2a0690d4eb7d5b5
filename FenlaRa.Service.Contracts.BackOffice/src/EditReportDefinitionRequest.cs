/*
 * Carries new definition text for the report in ReportId. Both members start empty (String.Empty
 * and Guid.Empty), so a new request holds no null values but names no report.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class EditReportDefinitionRequest : BaseRequest
    {
        public EditReportDefinitionRequest()
            : base()
        {
            Definition = String.Empty;
            ReportId   = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public String Definition { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ReportId { get; set; }
    }
}
