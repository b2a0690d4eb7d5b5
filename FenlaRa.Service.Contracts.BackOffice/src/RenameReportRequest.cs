/*
 * Renames the report in ReportId by giving it a new Name and Description, together with a
 * FormType. The id and both strings start empty.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class RenameReportRequest : BaseRequest
    {
        public RenameReportRequest()
            : base()
        {
            ReportId = Guid.Empty;
            Name = String.Empty;
            Description = String.Empty;
        }

        [DataMember(IsRequired = true)]  
        public String Description { get; set; }

        [DataMember(IsRequired = true)]
        public String Name { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ReportId { get; set; }

        /// <summary>
        /// FormType is not nullable and is not set in the constructor, so a new request carries
        /// default(FormType). SaveReportDefinitionRequest, by contrast, allows null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public FormType FormType { get; set; }
    }
}
