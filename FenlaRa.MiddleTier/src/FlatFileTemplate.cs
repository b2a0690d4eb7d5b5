/*
 * Holds a named flat-file template for one file type, with a required creation time, an optional
 * modification time and its set of column rows.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public partial class FlatFileTemplate
    {
        public FlatFileTemplate()
        {
            // The set starts empty, and Add ignores an element the set already holds by the
            // element type's equality.
            this.FlatFileTemplateFields = new HashSet<FlatFileTemplateField>();
        }
    
        public System.Guid Id { get; set; }
        public int FlatFileType { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateModified { get; set; }
    
        public virtual ICollection<FlatFileTemplateField> FlatFileTemplateFields { get; set; }
    }
}
