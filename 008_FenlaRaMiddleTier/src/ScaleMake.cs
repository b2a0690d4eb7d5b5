namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ScaleMake
    {
        public ScaleMake()
        {
            this.LocalComputerScales = new HashSet<LocalComputerScale>();
        }
    
        public System.Guid Id { get; set; }
        public string MakeType { get; set; }
    
        public virtual ICollection<LocalComputerScale> LocalComputerScales { get; set; }
    }
}
