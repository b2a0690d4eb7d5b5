/*
 * Holds the same columns as GovernmentReportFieldItemReportTemplateXLink up to OtherCharacter,
 * without order, XPath, format, type or any navigation property. A row here therefore stands
 * alone, with no links to templates or fields.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class GovernmentReportFieldItemReportTemplateXLink_Backup
    {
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
    }
}
