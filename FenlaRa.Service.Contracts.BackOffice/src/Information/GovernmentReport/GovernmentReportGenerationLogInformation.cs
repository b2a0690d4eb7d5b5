/*
 * Records one generation run of a government report template: which template ran, the run's start
 * and end, and when the record was made.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport
{
    public class GovernmentReportGenerationLogInformation
    {
        public GovernmentReportGenerationLogInformation()
        {
            Id = Guid.Empty;
            TemplateId = Guid.Empty;
            // Start and end each come from their own DateHelper.Now() call, while DateCreated is
            // not set and stays at DateTime.MinValue until assigned.
            StartDate = DateHelper.Now();
            EndDate = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TemplateId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
    }
}
