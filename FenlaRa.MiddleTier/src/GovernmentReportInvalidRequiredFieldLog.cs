/*
 * Logs the result of a required-field check for one ticket head and reference id: the validation
 * and result type codes, the value checked and a description. It holds ids only, with no
 * navigation properties.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class GovernmentReportInvalidRequiredFieldLog
    {
        public System.Guid Id { get; set; }
        public System.Guid GovernmentReportTemplateFieldItemRequiredFieldId { get; set; }
        public System.Guid TicketHeadId { get; set; }
        public System.Guid RefId { get; set; }
        public int GovernmentReportValidationType { get; set; }
        public int GovernmentReportValidationResultType { get; set; }
        public string Value { get; set; }
        public string Description { get; set; }
        public System.DateTime DateCreated { get; set; }
    }
}
