namespace FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport.Api
{
    using System;

    /// <summary>
    /// Api GovernmentReportTemplate entity.
    /// </summary>
    public class ApiGovernmentReportTemplate
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiGovernmentReportTemplate"/> class.
        /// </summary>
        public ApiGovernmentReportTemplate()
        {
            // Every string set here starts empty rather than null, so a new template can be bound
            // or written out without null checks. The FTP members (HostIp, PortNumber, UserName,
            // Password) are not assigned here. They keep their language defaults of null and zero.
            this.Id = Guid.Empty;
            this.TemplateName = string.Empty;
            // TransferDate is nullable but starts at the current time from DateHelper rather than
            // null. StartDate and EndDate start null, so a new template carries no date range.
            this.TransferDate = DateHelper.Now();
            this.TransferFilePath = string.Empty;
            this.KeepSameFileName = false;
            // The nullable selectors start at zero rather than null, so readers see a chosen value
            // of zero until one is set.
            this.SelectedFileType = 0;
            this.SelectedFieldDelimiter = 0;
            this.FieldDelimiterCharacter = string.Empty;
            this.EnclosedFieldDelimiter = 0;
            this.EnclosedFieldDelimiterCharacter = string.Empty;
            this.IsFixedLength = false;
            this.ExcludeCustomersExemptFromCity = false;
            this.ExcludeCustomersExemptFromState = false;
            this.ExcludeExemptCommodities = false;
            this.IncludeAutomobilePurchasesOnly = false;
            this.UseThresholdValues = false;
            this.IncludeTicketHeaderDataOnly = false;
            // The three CSV header flags all start false. Nothing in this class keeps more than
            // one of them from being true at once.
            this.IsCsvDefaultHeaders = false;
            this.IsCsvUserDefinedHeaders = false;
            this.IsCsvNoHeaders = false;
            this.StartDate = null;
            this.EndDate = null;
            this.ReportFileName = string.Empty;
            this.ReportBaseXPath = string.Empty;
            this.IsAutoRun = false;
            this.IsUsedForValidation = false;
            // TemplateType starts at zero; what each number means is decided by the code that
            // reads it.
            this.TemplateType = 0;
            this.IsIssued = false;
            this.IncludeTransferredTransactions = false;
            this.IncludeVoidedChecks = false;
            this.IgnoreVoidedCheckTransferStatus = false;
            // PosiPayReportRange starts null, unlike the nullable selectors above, so an unset
            // range can be told apart from a range of zero.
            this.PosiPayReportRange = null;
        }

        /// <summary>
        /// Gets or sets id.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets template name.
        /// </summary>
        public string TemplateName { get; set; }

        /// <summary>
        /// Gets or sets transfer date.
        /// </summary>
        public DateTime? TransferDate { get; set; }

        /// <summary>
        /// Gets or sets transfer file path.
        /// </summary>
        public string TransferFilePath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is keep same file name.
        /// </summary>
        public bool KeepSameFileName { get; set; }

        /// <summary>
        /// Gets or sets selected file type.
        /// </summary>
        public int? SelectedFileType { get; set; }

        /// <summary>
        /// Gets or sets selected field delimiter.
        /// </summary>
        public int? SelectedFieldDelimiter { get; set; }

        /// <summary>
        /// Gets or sets field delimiter character.
        /// </summary>
        public string FieldDelimiterCharacter { get; set; }

        /// <summary>
        /// Gets or sets enclosed field delimiter.
        /// </summary>
        public int? EnclosedFieldDelimiter { get; set; }

        /// <summary>
        /// Gets or sets enclosed field delimiter character.
        /// </summary>
        public string EnclosedFieldDelimiterCharacter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is fixed length.
        /// </summary>
        public bool IsFixedLength { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is transmit via ftp.
        /// </summary>
        public bool IsTransmitViaFtp { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is secure ftp.
        /// </summary>
        public bool IsSecureFtp { get; set; }

        /// <summary>
        /// Gets or sets host ip.
        /// </summary>
        public string HostIp { get; set; }

        /// <summary>
        /// Gets or sets port number.
        /// </summary>
        public int PortNumber { get; set; }

        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is exclude customers exempt from city.
        /// </summary>
        public bool ExcludeCustomersExemptFromCity { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is exclude customers exempt from state.
        /// </summary>
        public bool ExcludeCustomersExemptFromState { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is exclude exempt commodities.
        /// </summary>
        public bool ExcludeExemptCommodities { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is include automobile purchases only.
        /// </summary>
        public bool IncludeAutomobilePurchasesOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is use threshold values.
        /// </summary>
        public bool UseThresholdValues { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is include ticket header data only.
        /// </summary>
        public bool IncludeTicketHeaderDataOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is csv default headers.
        /// </summary>
        public bool IsCsvDefaultHeaders { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is csv user defined headers.
        /// </summary>
        public bool IsCsvUserDefinedHeaders { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is csv no headers.
        /// </summary>
        public bool IsCsvNoHeaders { get; set; }

        /// <summary>
        /// Gets or sets start date.
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets end date.
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets report file name.
        /// </summary>
        public string ReportFileName { get; set; }

        /// <summary>
        /// Gets or sets report base x path.
        /// </summary>
        public string ReportBaseXPath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is auto run.
        /// </summary>
        public bool IsAutoRun { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is used for validation.
        /// </summary>
        public bool IsUsedForValidation { get; set; }

        /// <summary>
        /// Gets or sets template type.
        /// </summary>
        public int TemplateType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is issued.
        /// </summary>
        public bool IsIssued { get; set; }

        /// <summary>
        ///  Gets or sets a value indicating whether is include transferred transactions.
        /// </summary>
        public bool IncludeTransferredTransactions { get; set; }

        /// <summary>
        ///  Gets or sets a value indicating whether is include voided checks.
        /// </summary>
        public bool IncludeVoidedChecks { get; set; }

        /// <summary>
        ///  Gets or sets a value indicating whether is ignore voided check transfer status.
        /// </summary>
        public bool IgnoreVoidedCheckTransferStatus { get; set; }

        /// <summary>
        ///  Gets or sets posi pay report range.
        /// </summary>
        public int? PosiPayReportRange { get; set; }
    }
}
