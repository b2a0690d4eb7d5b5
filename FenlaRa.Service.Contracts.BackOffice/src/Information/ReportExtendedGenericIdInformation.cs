/*
 * Pairs a Guid id with a description for report selections. Unlike most contracts here, the
 * constructor gives each instance a new Guid rather than Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class ReportExtendedGenericIdInformation
    {
        public ReportExtendedGenericIdInformation()
        {
            Id = Guid.NewGuid();
            Description = string.Empty;
        }

        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired=true)]
        public string Description { get; set; }
    }
}
