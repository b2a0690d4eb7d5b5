/*
 * Places one field in a government report template with its header, order and output rules: a
 * field expression, function call or literal, a fixed length with left or right fill by space,
 * zero or another character, and an XPath with an optional attribute flag and a format. The
 * template id and field id are both nullable, and the required-field validation rules hang off
 * each placement.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public partial class GovernmentReportFieldItemReportTemplateXLink
    {
        public GovernmentReportFieldItemReportTemplateXLink()
        {
            // The set starts empty, so validation rules can be added to a new placement.
            this.GovernmentReportTemplateFieldItemRequiredFields = new HashSet<GovernmentReportTemplateFieldItemRequiredField>();
        }
    
        public System.Guid Id { get; set; }
        public Nullable<System.Guid> ReportTemplateId { get; set; }
        public Nullable<System.Guid> ReportFieldId { get; set; }
        public string StaticName { get; set; }
        public string Header { get; set; }
        public string FieldExpression { get; set; }
        public bool IsFieldExpression { get; set; }
        public bool IsFunctionCall { get; set; }
        public bool IsLiteral { get; set; }
        public int Length { get; set; }
        public bool IsLeftFill { get; set; }
        public bool IsRightFill { get; set; }
        public bool IsSpace { get; set; }
        public bool IsZero { get; set; }
        public bool IsOther { get; set; }
        public string OtherCharacter { get; set; }
        public int FieldOrder { get; set; }
        public string FieldXPath { get; set; }
        public Nullable<bool> IsAttribute { get; set; }
        public string FieldFormat { get; set; }
        public int FieldType { get; set; }
    
        public virtual GovernmentReportField GovernmentReportField { get; set; }
        public virtual GovernmentReportTemplate GovernmentReportTemplate { get; set; }
        public virtual ICollection<GovernmentReportTemplateFieldItemRequiredField> GovernmentReportTemplateFieldItemRequiredFields { get; set; }
    }
}
