/*
 * Defines one validation rule for a field placement in a government report template. The rule
 * gives a validation type, the base, table and column to check, whether the value is required, and
 * an optional user-defined list to validate against with its enabling flag. It also records field
 * and screen type codes and timestamps.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class GovernmentReportTemplateFieldItemRequiredField
    {
        public System.Guid Id { get; set; }
        public string Description { get; set; }
        public System.Guid GovernmentReportFieldItemReportTemplateXLinkId { get; set; }
        public int GovernmentReportValidationType { get; set; }
        public string BaseColumn { get; set; }
        public string FieldTable { get; set; }
        public string FieldColumn { get; set; }
        public bool IsRequired { get; set; }
        public Nullable<System.Guid> UserDefinedListForValidationId { get; set; }
        public bool IsUserDefinedListUsedForValidation { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateModified { get; set; }
        public int FieldType { get; set; }
        public bool IsAssociatedWithVehicle { get; set; }
        public int ValidationScreenType { get; set; }
    
        public virtual GovernmentReportFieldItemReportTemplateXLink GovernmentReportFieldItemReportTemplateXLink { get; set; }
    }
}
