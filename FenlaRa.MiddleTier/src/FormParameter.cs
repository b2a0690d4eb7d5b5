/*
 * Holds one parameter tied to a category form type by a required id, with an integer type code,
 * two references to other FormParameter instances and the per-setting links that give it a value.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public partial class FormParameter
    {
        public FormParameter()
        {
            this.FormSettingsParameterXLinks = new HashSet<FormSettingsParameterXLink>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid CategoryFormTypeId { get; set; }
        public int ParameterType { get; set; }
    
        public virtual CategoryFormType CategoryFormType { get; set; }
        public virtual FormParameter FormParameter1 { get; set; }
        public virtual FormParameter FormParameter2 { get; set; }
        public virtual ICollection<FormSettingsParameterXLink> FormSettingsParameterXLinks { get; set; }
    }
}
