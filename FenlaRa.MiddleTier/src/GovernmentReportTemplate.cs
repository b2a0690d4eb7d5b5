/*
 * Holds a government report template's output and delivery settings: the file type and delimiters,
 * fixed length, the CSV header mode, FTP transfer details, filters on customers, commodities and
 * checks, a date range, and auto-run and validation flags. Its field placements, generation logs
 * and yard links sit in three collections that the constructor sets to empty sets.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public partial class GovernmentReportTemplate
    {
        public GovernmentReportTemplate()
        {
            this.GovernmentReportFieldItemReportTemplateXLinks = new HashSet<GovernmentReportFieldItemReportTemplateXLink>();
            this.GovernmentReportGenerationLogs = new HashSet<GovernmentReportGenerationLog>();
            this.GovernmentReportTemplateYardXLinks = new HashSet<GovernmentReportTemplateYardXLink>();
        }
    
        public System.Guid Id { get; set; }
        public string TemplateName { get; set; }
        public Nullable<System.DateTime> TransferDate { get; set; }
        public string TransferFilePath { get; set; }
        public bool KeepSameFileName { get; set; }
        /// <summary>
        /// File type and delimiter choices are nullable integer codes, and the string fields beside
        /// them hold the characters.
        /// </summary>
        public Nullable<int> SelectedFileType { get; set; }
        public Nullable<int> SelectedFieldDelimiter { get; set; }
        public string FieldDelimiterCharacter { get; set; }
        public Nullable<int> EnclosedFieldDelimiter { get; set; }
        public string EnclosedFieldDelimiterCharacter { get; set; }
        public bool IsFixedLength { get; set; }
        public bool IsTransmitViaFtp { get; set; }
        public bool IsSecureFtp { get; set; }
        public string HostIp { get; set; }
        public int PortNumber { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public bool ExcludeCustomersExemptFromCity { get; set; }
        public bool ExcludeCustomersExemptFromState { get; set; }
        public bool ExcludeExemptCommodities { get; set; }
        public bool IncludeAutomobilePurchasesOnly { get; set; }
        public bool UseThresholdValues { get; set; }
        public bool IncludeTicketHeaderDataOnly { get; set; }
        /// <summary>
        /// Each of these three header flags is an independent bool, and this type sets no rule
        /// among them.
        /// </summary>
        public bool IsCsvDefaultHeaders { get; set; }
        public bool IsCsvUserDefinedHeaders { get; set; }
        public bool IsCsvNoHeaders { get; set; }
        /// <summary>
        /// Nullable, so a template may carry no fixed date range.
        /// </summary>
        public Nullable<System.DateTime> StartDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public string ReportFileName { get; set; }
        public string ReportBaseXPath { get; set; }
        public bool IsAutoRun { get; set; }
        public bool IsUsedForValidation { get; set; }
        public int TemplateType { get; set; }
        public bool IsIssued { get; set; }
        public bool IncludeTransferredTransactions { get; set; }
        public bool IncludeVoidedChecks { get; set; }
        public bool IgnoreVoidedCheckTransferStatus { get; set; }
        /// <summary>
        /// A nullable integer that may be left unset.
        /// </summary>
        public Nullable<int> PosiPayReportRange { get; set; }
    
        public virtual ICollection<GovernmentReportFieldItemReportTemplateXLink> GovernmentReportFieldItemReportTemplateXLinks { get; set; }
        public virtual ICollection<GovernmentReportGenerationLog> GovernmentReportGenerationLogs { get; set; }
        public virtual ICollection<GovernmentReportTemplateYardXLink> GovernmentReportTemplateYardXLinks { get; set; }
    }
}
