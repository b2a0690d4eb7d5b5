/*
 * Request that saves a set of report fields for one template.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveFieldForTemplateRequest : BaseRequest
    {
        public SaveFieldForTemplateRequest()
        {
            // TemplateId starts at Guid.Empty and FieldsToSave as an empty list, so a request sent
            // unchanged names no template and carries no fields.
            TemplateId = Guid.Empty;
            FieldsToSave = new List<ReportFieldsByTemplateInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid TemplateId { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportFieldsByTemplateInformation> FieldsToSave { get; set; }
    }
}
