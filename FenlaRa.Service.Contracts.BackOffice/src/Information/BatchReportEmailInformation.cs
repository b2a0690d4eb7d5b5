/*
 * Describes a saved batch email as one data contract: its name, subject and body, a QuickDateType,
 * created and modified dates, a list of recipient email lists and a list of report templates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class BatchReportEmailInformation
    {
        /// <summary>
        /// Both lists start empty rather than null, so code can Add entries straight away; the
        /// template list is typed to ReportTemplateInformation with ReportInformation as its type
        /// argument.
        /// </summary>
        public BatchReportEmailInformation()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Subject = string.Empty;
            Body = string.Empty;
            QuickDateType = QuickDateType.AllDates;
            DateCreated = DateHelper.Now();
            // DateModified stays null until set, while DateCreated takes DateHelper.Now() at
            // construction.
            DateModified = null;
            EmailListInformationList = new List<EmailListInformation>();
            ReportTemplateInformationList = new List<ReportTemplateInformation<ReportInformation>>();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Subject { get; set; }

        [DataMember(IsRequired = true)]
        public string Body { get; set; }

        [DataMember(IsRequired = true)]
        public QuickDateType QuickDateType { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateModified { get; set; }

        [DataMember(IsRequired = true)]
        public List<EmailListInformation> EmailListInformationList { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportTemplateInformation<ReportInformation>> ReportTemplateInformationList { get; set; }
    }
}
