/*
 * Links one report to another entity: RefId names the entity and ReportId names the report. All
 * three Guids start as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class ReportToEntityXLinkInformation
    {
        public ReportToEntityXLinkInformation()
        {
            Id = Guid.Empty;
            RefId = Guid.Empty;
            ReportId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid RefId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ReportId { get; set; }
    }
}
