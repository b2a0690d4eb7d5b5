/*
 * Groups default field settings for one customer-type list value, and records when they changed
 * and, optionally, which user changed them.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class CustomerTemplate
    {
        public CustomerTemplate()
        {
            this.CustomerDefaultFieldSettings = new HashSet<CustomerDefaultFieldSetting>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid CustomerTypeUdlvId { get; set; }
        public System.DateTime DateModified { get; set; }
        /// <summary>
        /// This is a nullable Guid, so the related User can be absent.
        /// </summary>
        public Nullable<System.Guid> ModifiedByUser { get; set; }
    
        public virtual ICollection<CustomerDefaultFieldSetting> CustomerDefaultFieldSettings { get; set; }
        public virtual User User { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
    }
}
