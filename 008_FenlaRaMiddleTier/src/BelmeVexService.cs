namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class BelmeVexService
    {
        public BelmeVexService()
        {
            this.BelmeVexServiceCameraXLinks = new HashSet<BelmeVexServiceCameraXLink>();
            this.BelmeVexServiceLogs = new HashSet<BelmeVexServiceLog>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string FacilityRegNumber { get; set; }
        public int BelmeVexServiceType { get; set; }
        public bool DoNotBuySearchEnabled { get; set; }
        public string Url { get; set; }
    
        public virtual ICollection<BelmeVexServiceCameraXLink> BelmeVexServiceCameraXLinks { get; set; }
        public virtual ICollection<BelmeVexServiceLog> BelmeVexServiceLogs { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
