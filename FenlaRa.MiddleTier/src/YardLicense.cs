/*
 * Holds a yard's license: its key and account number, linked to one yard and to its module keys.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class YardLicense
    {
        public YardLicense()
        {
            // Starts empty rather than null, so module keys can be added at once.
            this.YardLicenseModuleKeys = new HashSet<YardLicenseModuleKey>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid LicenseKey { get; set; }
        public string AccountNumber { get; set; }
    
        public virtual Yard Yard { get; set; }
        public virtual ICollection<YardLicenseModuleKey> YardLicenseModuleKeys { get; set; }
    }
}
