/*
 * Extends a required-field rule with the name and id of the template it belongs to and a
 * collection of table links.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.TableLink;

namespace FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport
{
    public class GovernmentReportValidationFieldInformation : GovernmentReportTemplateFieldItemRequiredFieldInformation
    {
        public GovernmentReportValidationFieldInformation()
        {
            GovernmentReportTemplateName = string.Empty;
            GovernmentReportTemplateId = Guid.Empty;
            // Declared as ICollection but filled with a List, so callers may assign another
            // collection type; it starts empty, not null.
            TableLinkCollection = new List<TableLinkInformation>();
        }
        [DataMember]
        public string GovernmentReportTemplateName { get; set; }
        [DataMember]
        public Guid GovernmentReportTemplateId { get; set; }
        [DataMember]
        public ICollection<TableLinkInformation> TableLinkCollection { get; set; }
    }
}
