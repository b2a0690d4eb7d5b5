/*
 * Names one customer field that templates can give a default value, and lists the settings that
 * use it.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class CustomerDefaultField
    {
        public CustomerDefaultField()
        {
            // Starts as an empty set so settings can be added at once.
            this.CustomerDefaultFieldSettings = new HashSet<CustomerDefaultFieldSetting>();
        }
    
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<CustomerDefaultFieldSetting> CustomerDefaultFieldSettings { get; set; }
    }
}
