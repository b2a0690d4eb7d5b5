/*
 * Holds one column of a flat-file template: its position through Sequence, its header, and how its
 * value is produced, from a property, a format, a static value, an expression or a default. It
 * points to its owning template by a required id and to a library field by an optional one.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class FlatFileTemplateField
    {
        public System.Guid Id { get; set; }
        public System.Guid FlatFileTemplateId { get; set; }
        /// <summary>
        /// Nullable, so a column need not be tied to a FlatFileField entry.
        /// </summary>
        public Nullable<System.Guid> FlatFileFieldId { get; set; }
        public int Sequence { get; set; }
        public string PropertyName { get; set; }
        public bool IsFlatFileArgsValue { get; set; }
        public string Header { get; set; }
        public bool IsFormatUsed { get; set; }
        public string Format { get; set; }
        public bool IsStaticValueUsed { get; set; }
        public string StaticValue { get; set; }
        public bool IsExpressionUsed { get; set; }
        public string Expression { get; set; }
        public bool IsDoubleEntryAccountPlaceHolder { get; set; }
        public bool IsAmount { get; set; }
        public bool IsFromInvoiceHead { get; set; }
        public string DefaultValue { get; set; }
        public int DefaultValueType { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateModified { get; set; }
    
        public virtual FlatFileField FlatFileField { get; set; }
        public virtual FlatFileTemplate FlatFileTemplate { get; set; }
    }
}
