/*
 * Holds one selectable flat-file field: a property name for a file type, plus amount and
 * placeholder flags, and the template fields that use it.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public partial class FlatFileField
    {
        public FlatFileField()
        {
            // The set starts empty, so template fields can be added without a null check.
            this.FlatFileTemplateFields = new HashSet<FlatFileTemplateField>();
        }
    
        public System.Guid Id { get; set; }
        public int FlatFileType { get; set; }
        public string PropertyName { get; set; }
        public bool IsAmount { get; set; }
        public bool IsDoubleEntryAccountPlaceHolder { get; set; }
    
        public virtual ICollection<FlatFileTemplateField> FlatFileTemplateFields { get; set; }
    }
}
