/*
 * Carries a full report definition to save: name, description, definition text, type name, form
 * type, parameters id, report id, a user-created flag and a last-updated time. Strings start
 * empty, ids start as Guid.Empty and UserCreated starts false.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveReportDefinitionRequest : BaseRequest
    {
        public SaveReportDefinitionRequest()
            : base()
        {
            Name        = String.Empty;
            Description = String.Empty;
            UserCreated = false;
            // Parameters is a single Guid, not a list, and it starts as Guid.Empty.
            Parameters  = Guid.Empty;
            TypeName    = String.Empty;
            // FormType is nullable and set to null here, so a new request names no form type until
            // the caller sets one.
            FormType    = null;
            // This is the only default not fixed in code: it is taken from DateHelper.Now() each
            // time a request is constructed.
            LastUpdated = DateHelper.Now();
            Definition  = String.Empty;
            ReportId    = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public String Definition { get; set; }

        [DataMember(IsRequired = true)]
        public String Description { get; set; }

        [DataMember(IsRequired = true)]
        public FormType? FormType { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastUpdated { get; set; }

        [DataMember(IsRequired = true)]
        public String Name { get; set; }

        [DataMember(IsRequired = true)]
        public Guid Parameters { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ReportId { get; set; }

        [DataMember(IsRequired = true)]
        public String TypeName { get; set; }

        [DataMember(IsRequired = true)]
        public Boolean UserCreated { get; set; }
    }
}
