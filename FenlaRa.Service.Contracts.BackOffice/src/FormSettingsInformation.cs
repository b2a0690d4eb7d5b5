/*
 * Holds one stored form setting for a local computer: the report Guid, printer name, copy count,
 * print flag, int form type and its per-parameter values as FormSettingsParameterInformation
 * entries. GetFormSettingsResponse returns lists of it and SaveFormSettingsRequest sends lists of
 * it, keyed by LocalComputerSettingsId.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class FormSettingsInformation
    {
        public FormSettingsInformation()
        {
            Id = Guid.NewGuid();
            // Both link Guids start as Guid.Empty and must be set by the caller.
            LocalComputerSettingsId = Guid.Empty;
            ReportId = Guid.Empty;
            Printer = string.Empty;
            // Copies starts at 0 and no minimum is enforced here.
            Copies = 0;
            IsPrint = false;
            // FormParameters starts null rather than empty, so code reading a fresh instance must
            // null-check it before iterating.
            FormParameters = null;
            FormType = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid LocalComputerSettingsId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ReportId { get; set; }

        [DataMember(IsRequired = true)]
        public string Printer { get; set; }

        [DataMember(IsRequired = true)]
        public int Copies { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsPrint { get; set; }

        [DataMember(IsRequired = true)]
        public int FormType { get; set; }

        [DataMember(IsRequired = true)]
        public List<FormSettingsParameterInformation> FormParameters { get; set; }
    }
}
