/*
 * Sends a report template to be saved: template, yard and reference identifiers, a name and the
 * template body as an XML string.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveReportTemplateRequest : BaseRequest
    {
        public SaveReportTemplateRequest()
        {
            // Identifiers start as Guid.Empty and strings as empty strings, so no member is null
            // when the caller leaves it unset.
            Id = Guid.Empty;
            YardId = Guid.Empty;
            Xml = string.Empty;
            ReferenceId = Guid.Empty;
            Name = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string Xml { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ReferenceId { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }
    }
}
