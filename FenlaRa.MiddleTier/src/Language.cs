/*
 * Names one language and holds a collection of GeneralOptions, which the constructor starts as an
 * empty set.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Language
    {
        public Language()
        {
            this.GeneralOptions = new HashSet<GeneralOption>();
        }
    
        public System.Guid Id { get; set; }
        public string Language1 { get; set; }
    
        public virtual ICollection<GeneralOption> GeneralOptions { get; set; }
    }
}
