/*
 * Joins one template to one default field, giving the default text and whether the field is
 * required.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class CustomerDefaultFieldSetting
    {
        public System.Guid Id { get; set; }
        public System.Guid CustomerTemplateId { get; set; }
        public System.Guid CustomerDefaultFieldId { get; set; }
        /// <summary>
        /// The default is stored as text, whatever the field's type.
        /// </summary>
        public string DefaultValue { get; set; }
        public bool IsRequired { get; set; }
    
        public virtual CustomerDefaultField CustomerDefaultField { get; set; }
        public virtual CustomerTemplate CustomerTemplate { get; set; }
    }
}
