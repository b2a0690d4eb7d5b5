using System;

namespace FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport.Api
{
    /// <summary>
    /// API shape of a government report field, including the foreign-key table and columns used to
    /// look it up.
    /// </summary>
    public class ApiGovernmentReportField
    {
        /// <summary>
        /// Strings start empty and ReportFieldDetail starts as a new instance, so API consumers
        /// never receive null for these members.
        /// </summary>
        public ApiGovernmentReportField()
        {
            Id = Guid.Empty;
            FieldTable = string.Empty;
            FieldName = string.Empty;
            FKTableName = string.Empty;
            FKFieldName = string.Empty;
            FKLinkFieldName = string.Empty;
            Description = string.Empty;
            ReportFieldDetail = new ReportFieldsByTemplateInformation();
            IsImage = false;
        }

        /// <summary>
        /// GovernmentReportField.Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Field Table Name
        /// </summary>
        public string FieldTable { get; set; }

        /// <summary>
        /// Field Column Name
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Report Field Detail Information<see cref="ReportFieldsByTemplateInformation"/>
        /// </summary>
        public ReportFieldsByTemplateInformation ReportFieldDetail { get; set; }

        /// <summary>
        /// FK Table Name
        /// </summary>
        public string FKTableName { get; set; }

        /// <summary>
        /// FK Field Name
        /// </summary>
        public string FKFieldName { get; set; }

        /// <summary>
        /// FK Link Field Column Name
        /// </summary>
        public string FKLinkFieldName { get; set; }

        /// <summary>
        /// Flag to mark this record as image or not
        /// </summary>
        public bool IsImage { get; set; }
    }
}
