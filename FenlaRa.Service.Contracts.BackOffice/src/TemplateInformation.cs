/*
 * Describes a saved transfer or report template as a data contract: output file naming and path,
 * field and enclosure delimiters, fixed-length or CSV header choices, FTP transmission settings,
 * customer and commodity exclusion filters, an optional date range, the report fields and base
 * XPath, the yards it covers, e-mail list entries and check-related options.
 * TemplateYardInformation extends the shared yard type with a nullable check number range per
 * yard. Neither type has logic, and the constructor only seeds defaults. Every data member is
 * marked required, so a payload missing any of them fails to deserialise.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TemplateInformation
    {
        /// <summary>
        /// DataContractSerializer skips this constructor, so the empty lists created here exist
        /// only on objects built with new; a deserialised instance has whatever lists the payload
        /// sent.
        /// </summary>
        public TemplateInformation()
        {
            Id = Guid.Empty;
            TemplateName = string.Empty;
            TransferDate = DateHelper.Now();
            TransferFilePath = string.Empty;
            KeepSameFileName = false;
            // SelectedFileType, SelectedFieldDelimiter and EnclosedFieldDelimiter are nullable
            // selections that start at 0, not null, so HasValue is true on a fresh object; what 0
            // selects is not defined in this class.
            SelectedFileType = 0;
            SelectedFieldDelimiter = 0;
            // Each delimiter has both a numeric selection and a character string, and this class
            // does not keep the two in step.
            FieldDelimiterCharacter = string.Empty;
            EnclosedFieldDelimiter = 0;
            EnclosedFieldDelimiterCharacter = string.Empty;
            IsFixedLength = false;
            IsTransmitViaFtp = false;
            IsSecureFtp = false;
            HostIp = string.Empty;
            PortNumber = 0;
            UserName = string.Empty;
            Password = string.Empty;
            ExcludeCustomersExemptFromCity = false;
            ExcludeCustomersExemptFromState = false;
            ExcludeExemptCommodities = false;
            IncludeAutomobilePurchasesOnly = false;
            UseThresholdValues = false;
            IncludeTicketHeaderDataOnly = false;
            // The three CSV header flags all start false and are independent booleans; nothing
            // here enforces that at most one is true.
            IsCsvDefaultHeaders = false;
            IsCsvUserDefinedHeaders = false;
            IsCsvNoHeaders = false;
            // StartDate and EndDate start null, so a fresh template has no date range, while
            // TransferDate starts at DateHelper.Now().
            StartDate = null;
            EndDate = null;
            ReportFileName = string.Empty;
            // ReportFields, Yards and EmailListInformationList start as empty lists rather than
            // null, so code can add to them on a new object without a null check.
            ReportFields = new List<ReportFieldInformation>();
            ReportBaseXPath = string.Empty;
            Yards = new List<TemplateYardInformation>();
            IsAutoRun = false;
            IsUsedForValidation = false;
            EmailListInformationList = new List<Information.EmailListInformation>();
            TemplateType = 0;
            IsIssued = false;
            IncludeTransferredTransactions = false;
            IncludeVoidedChecks = false;
            IgnoreVoidedCheckTransferStatus = false;
            // PosiPayReportRange is the one nullable int left null here, unlike the other nullable
            // selections, which start at 0.
            PosiPayReportRange = null;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        
        [DataMember(IsRequired = true)]
        public string TemplateName { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? TransferDate { get; set; }

        [DataMember(IsRequired = true)]
        public string TransferFilePath { get; set; }

        [DataMember(IsRequired = true)]
        public bool KeepSameFileName { get; set; }

        [DataMember(IsRequired = true)]
        public int? SelectedFileType { get; set; }

        [DataMember(IsRequired = true)]
        public int? SelectedFieldDelimiter { get; set; }
        
        [DataMember(IsRequired = true)]
        public string FieldDelimiterCharacter { get; set; }

        [DataMember(IsRequired = true)]
        public int? EnclosedFieldDelimiter { get; set; }

        [DataMember(IsRequired = true)]
        public string EnclosedFieldDelimiterCharacter { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool IsFixedLength { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool IsTransmitViaFtp { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsSecureFtp { get; set; }

        [DataMember(IsRequired = true)]
        public string HostIp { get; set; }

        [DataMember(IsRequired = true)]
        public int PortNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string UserName { get; set; }

        [DataMember(IsRequired = true)]
        public string Password { get; set; }

        [DataMember(IsRequired = true)]
        public bool ExcludeCustomersExemptFromCity { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool ExcludeCustomersExemptFromState { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool ExcludeExemptCommodities { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeAutomobilePurchasesOnly { get; set; }

        [DataMember(IsRequired = true)]
        public bool UseThresholdValues { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeTicketHeaderDataOnly { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsCsvDefaultHeaders { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsCsvUserDefinedHeaders { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsCsvNoHeaders { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportFieldInformation> ReportFields { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? StartDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public string ReportFileName { get; set; }

        [DataMember(IsRequired = true)]
        public string ReportBaseXPath { get; set; }

        [DataMember(IsRequired = true)]
        public List<TemplateYardInformation> Yards { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsAutoRun { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsUsedForValidation { get; set; }

        [DataMember(IsRequired = true)]
        public List<Information.EmailListInformation> EmailListInformationList { get; set; }

        [DataMember(IsRequired = true)]
        public int TemplateType { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsIssued { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool IncludeTransferredTransactions { get; set; }
        
        [DataMember(IsRequired = true)]
        public bool IncludeVoidedChecks { get; set; }

        [DataMember(IsRequired = true)]
        public bool IgnoreVoidedCheckTransferStatus { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? PosiPayReportRange { get; set; }
        
    }//eo class

    /// <summary>
    /// TemplateYardInformation adds a nullable start and end check number to the base yard data and
    /// sets no defaults, so both start null.
    /// </summary>
    public class TemplateYardInformation : BasicYardInformation
    {

        /// <summary>
        /// Nothing in this class orders the two bounds, so a start greater than the end, or only
        /// one bound, is accepted as given.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int? StartCheckNumber { get; set; }
        
        [DataMember(IsRequired = true)]
        public int? EndCheckNumber { get; set; }

        public TemplateYardInformation() { }

    }

}//eo ns
