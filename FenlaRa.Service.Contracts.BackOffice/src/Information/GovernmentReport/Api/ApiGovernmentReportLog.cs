using System;

namespace FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport.Api
{
    /// <summary>
    /// API Government Report Log Information / based on API Government Report Log * GovernmentReportLog *
    /// </summary>
    public class ApiGovernmentReportLog
    {
        /// <summary>
        /// Each date comes from its own DateHelper.Now() call, so the three values can differ
        /// slightly.
        /// </summary>
        public ApiGovernmentReportLog()
        {
            Id = Guid.Empty;
            TemplateId = Guid.Empty;
            StartDate = DateHelper.Now();
            EndDate = DateHelper.Now();
            DateCreated = DateHelper.Now();
        }

        /// <summary>
        /// GovernmentReportLog Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Government Report Template Id
        /// </summary>
        public Guid TemplateId { get; set; }

        /// <summary>
        /// Start Date
        /// </summary>
        public DateTime StartDate { get; set; }

        /// <summary>
        /// End Date
        /// </summary>
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Date Created
        /// </summary>
        public DateTime DateCreated { get; set; }
    }
}
