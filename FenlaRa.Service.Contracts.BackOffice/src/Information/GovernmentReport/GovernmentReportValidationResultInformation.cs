/*
 * Holds the outcome of checking one required field: the rule and template it came from, the field
 * name, the value found and the result type. GovernmentReportInvalidRequiredFieldLogInformation
 * stores similar facts, with both enums as int and the value as a string.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport
{
    [DataContract]
    public class GovernmentReportValidationResultInformation
    {
        public GovernmentReportValidationResultInformation()
        {
            RefId = Guid.Empty;
            RequiredFieldId = Guid.Empty;
            // A new result defaults to a TicketHead check marked Invalid, so a result whose
            // ResultType is never set reads as Invalid.
            Type = GovernmentReportValidationType.TicketHead;
            AssociatedTemplateId = Guid.Empty;
            AssociatedTemplateName = string.Empty;
            Description = string.Empty;
            Field = string.Empty;
            ResultType = GovernmentReportValidationResultType.Invalid;
            Value = null;
            Template = new GovernmentReportValidationFieldInformation();
        }

        /// <summary>
        /// Ref Id
        /// </summary>
        [DataMember]
        public Guid RefId { get; set; }
        /// <summary>
        /// Required Field Id
        /// </summary>
        [DataMember]
        public Guid RequiredFieldId { get; set; }
        [DataMember]
        public GovernmentReportValidationType Type { get; set; }
        [DataMember]
        public Guid AssociatedTemplateId { get; set; }
        [DataMember]
        public string AssociatedTemplateName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Field { get; set; }
        [DataMember]
        public GovernmentReportValidationResultType ResultType { get; set; }
        /// <summary>
        /// Typed object and null at first, so it can hold whatever the checked field contained,
        /// including nothing.
        /// </summary>
        [DataMember]
        public object Value { get; set; }
        [DataMember]
        public GovernmentReportValidationFieldInformation Template { get; set; }
    }
}
